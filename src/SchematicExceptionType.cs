namespace SchematicDefinition
{
    /// <summary>
    /// SchematicExceptionType represents the list of exceptions identified in this group of classes.
    /// </summary>
    public enum SchematicExceptionType
    {
         /// <summary>
         /// The string is not in the expected format.
         /// </summary>
        StringFormat,

        /// <summary>
        /// There is an illegal character in the names.
        /// </summary>
        InvalidCharacter,

        /// <summary>
        /// The name replacing a scrambling character is too short.
        /// </summary>
        NameTooShort,

        /// <summary>
        /// The name replacing a scrambling character is too long.
        /// </summary>
        NameTooLong,

        /// <summary>
        /// The name specified contained an invalid core name (and it is a right/left pair). Winding names
        /// can not be the same as the name of the core that they wind around.  For example, if you have a
        /// transformer labeled TR101 the core is named TR101 in the XMLGraph.
        /// </summary>
        WindingCoreName,

        /// <summary>
        /// The name specified contained an invalid screen name (and it is a right/left pair). Winding names
        /// can not be the same as the name of the screen.
        /// </summary>
        WindingScreenName,

        /// <summary>
        /// The name specified for the high and low terminual of the winding are the same.
        /// </summary>
        WindingHighLowName,

        /// <summary>
        /// When you declare a winding, you must make sure that you specify the right names with the
        /// right nodes so that the winding schematic agrees.  If it doesnt an exception is thrown.
        /// </summary>
        WindingCoreSideAgreement,

        /// <summary>
        /// The high and low nodes of a winding do not belong to the same transformer.
        /// </summary>
        WindingPartNumberAgreement,

        /// <summary>
        /// A specified winding which is an R/L pair has to specify which side of which core the winding resides.
        /// So this exception is raised if an impossible combination is tried.
        /// </summary>
        UnknownCoreSide,
        /// <summary>
        /// A part number is outside 1 to 100.
        /// </summary>
        TooManyParts,
        InvalidNode,
        /// <summary>
        /// These six are thrown by Schematic, but no message is raised specifically for them, so
        /// they report the UnknownIssue message.
        /// </summary>
        CoreName, // Not specifically raised.
        ScreenName, // Not specifically raised.
        TerminalNameSideConflict, // Not specifically raised.
        NoUniqueTerminalNames, // Not specifically raised
        CoreCount, // Not specifically raised
        ScreenCount, // Not specifically raised
        /// <summary>
        /// UnknownIssue must stay last to keep its position in the sequence, and its localized
        /// message asks the user to report the problem.
        /// </summary>
        UnknownIssue
    }
}
