namespace SchematicDefinition
{
  public abstract class SchematicPart
  {
    /// <summary>
    /// Get the text lines for the .ASC edit box
    /// </summary>
    public abstract string[] GetSchematicLines();

    /// <summary>
    /// The part number of the part as we expect it to be numbered in an exported file.
    /// </summary>
    public abstract byte PartNumber { get; set; }

    /// <summary>
    /// Side of the schematic
    /// </summary>
    public abstract CoreSide CoreSide { get; set; }

    /// <summary>
    /// Node numbers 
    /// </summary>
    public abstract byte[] NodeNumbers { get; set; }

    /// <summary>
    /// Names of the terminals
    /// </summary>
    public abstract string[] TerminalNames { get; set; }

    /// <summary>
    /// Nodes returned by this part
    /// </summary>
    public abstract SchematicNode[] Nodes { get; }

    /// <summary>
    /// Returns true if this is a winding
    /// </summary>
    public virtual bool IsWinding
    {
      get { return false; }
    }

    /// <summary>
    /// Returns true if thsi is a core
    /// </summary>
    public virtual bool IsCore
    {
      get { return false; }
    }

    /// <summary>
    /// Returns true if this is a screen
    /// </summary>
    public virtual bool IsScreen
    {
      get { return false; }
    }

    /// <summary>
    /// The name is read from field 3 of a comma-separated node line, so a string with fewer than
    /// four fields throws IndexOutOfRangeException.
    /// </summary>
    public static bool IsCoreConnection(string ToCheck)
    {
      string[] sArray = ToCheck.Split(',');
      return SchematicNode._IsCoreName(sArray[3].Trim());
    }

    public static bool IsScreenConnection(string ToCheck)
    {
      string[] sArray = ToCheck.Split(',');
      return SchematicNode._IsScreenName(sArray[3].Trim());
    }

    /// <summary>
    /// Any name that is neither a core nor a screen name counts as a winding name.
    /// </summary>
    public static bool IsWindingConnection(string ToCheck)
    {
      return (!IsScreenConnection(ToCheck) && !IsCoreConnection(ToCheck));
    }

  }
}
