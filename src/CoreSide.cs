namespace SchematicDefinition
{

    /// <summary>
    /// This enum defines the core side conditions.
    /// </summary>
    public enum CoreSide : int
    {
        /// <summary>
        /// This value specifies that the winding resides on the left side of the core.
        /// </summary>
        Left = 'L',

        /// <summary>
        /// This value specifies that the winding resides on the right side of the core.
        /// </summary>
        Right = 'R'
    }
}
