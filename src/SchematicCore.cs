namespace SchematicDefinition
{
  /// <summary>
  /// Specific connections between a core and a node
  /// </summary>
  public class SchematicCore : SchematicPart
  {
    /// <summary>
    /// Core connection
    /// </summary>
    private readonly SchematicNode _snConnection;

    /// <summary>
    /// Create a part to place in the schematic
    /// </summary>
    /// <param name="NewSide">core side</param>
    /// <param name="NewPartNumber">part number</param>
    /// <param name="NewName"> name es 'CORE x', x number of core module </param>
    /// <param name="NewNode">node </param>
    public SchematicCore(CoreSide NewSide, byte NewPartNumber, string NewName, byte NewNode)
    {
      // Check the name
      _snConnection = new SchematicNode(NewSide, NewPartNumber, NewName, NewNode);
    }

    /// <summary>
    /// Side of the schematic
    /// </summary>
    public override CoreSide CoreSide
    {
      // Side, part number and name are kept on the single wrapped node, so the part and its node
      // always agree.
      get { return _snConnection.CoreSide; }
      set { _snConnection.CoreSide = value; }
    }

    /// <summary>
    /// Node connected to this terminal
    /// </summary>
    public override byte[] NodeNumbers
    {
      get
      {
        byte[] byRetNn = new byte[1];
        byRetNn[0] = _snConnection.Node;
        return byRetNn;
      }
      set
      {
        // A core has one node, so any array that is not exactly one long throws InvalidNode.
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
        // A core holds exactly one terminal name.
        if (value.Length != 1)
          throw new SchematicException(SchematicExceptionType.CoreName);

        // Check for validity. 
        if (!IsCoreConnection(",,," + value[0]))
          throw new SchematicException(SchematicExceptionType.CoreName);

        // The node also upper-cases and checks length and characters, so this can still throw.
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
    /// Returns true if this is a core
    /// </summary>
    public override bool IsCore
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
        // The live node is returned, so changes to it change the core.
        return new[] { _snConnection };
      }
    }
  }
}
