namespace SchematicDefinition
{
  /// <summary>
  /// Specific connections between a screen and a node
  /// </summary>
  public class SchematicScreen : SchematicPart
  {
    /// <summary>
    /// Screen connection
    /// </summary>
    private readonly SchematicNode _snConnection;

    /// <summary>
    /// Create a part to place in the schematic
    /// </summary>
    /// <param name="NewSide">screen side</param>
    /// <param name="NewPartNumber">part number</param>
    /// <param name="NewName"> name es 'SCRN x', x number of screen module </param>
    /// <param name="NewNode">node </param>
    public SchematicScreen(CoreSide NewSide, byte NewPartNumber, string NewName, byte NewNode)
    {
      // Check the name
      _snConnection = new SchematicNode(NewSide, NewPartNumber, NewName, NewNode);
    }

    /// <summary>
    /// Side of the schematic
    /// </summary>
    public override CoreSide CoreSide
    {
      get { return _snConnection.CoreSide; }
      set { _snConnection.CoreSide = value; }
    }

    /// <summary>
    /// Node connected to this terminal
    /// </summary>
    public override byte[] NodeNumbers
    {
      get {
        byte[] retNN = new byte[1];
        retNN[0] = _snConnection.Node;
        return retNN;
          }
      set {
        // A screen has one node, so an array of any other length throws InvalidNode.
        if (value.Length == 1)
          _snConnection.Node = value[0];
        else
          throw new SchematicException(SchematicExceptionType.InvalidNode);
          }
    }

    /// <summary>
    /// Part number for the part
    /// </summary>
    public override byte PartNumber
    {
      get { return _snConnection.PartNumber; }
      set { _snConnection.PartNumber = value; }
    }

    /// <summary>
    /// Name for terminal
    /// </summary>
    public override string[] TerminalNames
    {
      get
      {
        var sReturn = new string[1];
        sReturn[0] = _snConnection.Name;
        return sReturn;
      }
      set
      {
        if (value.Length != 1)
          throw new SchematicException(SchematicExceptionType.ScreenName);

        // The prefix puts the name in field 3, which IsScreenConnection checks against SCRN1 to
        // SCRN4.
        if (!IsScreenConnection(",,," + value[0]))
          throw new SchematicException(SchematicExceptionType.ScreenName);

        _snConnection.Name = value[0];
        }
    }

    public override string[] GetSchematicLines()
    {
      string[] lsRetVal = new string[1];
      lsRetVal[0] = _snConnection.ToString();
      return lsRetVal;
    }

    /// <summary>
    /// Returns true if this is a screen
    /// </summary>
    public override bool IsScreen
    {
      get { return true; }
    }

    /// <summary>
    /// Array of just one node.
    /// </summary>
    public override SchematicNode[] Nodes
    {
      get
      {
        // The live node is returned, so changes to it change the screen.
        return new[] { _snConnection };
      }
    }

  }
}
