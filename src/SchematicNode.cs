using System.Text.RegularExpressions;

namespace SchematicDefinition
{

  /// <summary>
  /// One named terminal on a side with a 1-based part number and an optional node number, where 0
  /// means not connected.
  /// </summary>
  public class SchematicNode
  {
    /// <summary>
    /// Value to use when connection is not assigned.
    /// </summary>
    public const int NoConnection = 0;

    /// <summary>
    /// RegEx for valid termnial names
    /// </summary>
    private const string _strValidRegex = "[^A-Z0-9/.-]";

    /// <summary>
    /// Side of the core
    /// </summary>
    private CoreSide _eCoreSide;

    /// <summary>
    /// Part number
    /// </summary>
    private byte _byPartNumber;

    /// <summary>
    /// Terminal name
    /// </summary>
    private string _strName;

    /// <summary>
    /// Node to which this is connected.
    /// </summary>
    private byte _byNode;

    /// <summary>
    /// Create a Node for a winding or dot
    /// </summary>
    public SchematicNode(CoreSide NewSide, byte NewPartNumber, string NewName)
    {
      // Each value goes through its property setter, so bad input throws before the node can be
      // used.
      CoreSide = NewSide;
      PartNumber = NewPartNumber;
      Name = NewName;
      Node = NoConnection;
    }

    /// <summary>
    /// Create a connection to a node
    /// </summary>
    public SchematicNode(CoreSide NewSide, byte NewPartNumber, string NewName, byte NewNodeNumber)
      : this(NewSide, NewPartNumber, NewName)
    {
      Node = NewNodeNumber;
    }


    /// <summary>
    /// Create a SchematicConnection from the output of ToString()
    /// </summary>
    public SchematicNode(string NodeString)
    {
      // Fields are separated by commas, with side at index 1, part number at 2, name at 3 and node
      // at 4; index 0 is not checked.
      string[] sArray = NodeString.Split(',');

      // That should have created a 5 element array: 1, R, 6, HIN1, 8,
      if (sArray.Length != 5)
        throw new SchematicException(SchematicExceptionType.StringFormat);

      // Side
      switch (sArray[1].Trim())
      {
        case "L":
          CoreSide = CoreSide.Left;
          break;
        case "R":
          CoreSide = CoreSide.Right;
          break;
        default:
          throw new SchematicException(SchematicExceptionType.UnknownCoreSide);
      }

      // Part number
      if (byte.TryParse(sArray[2].Trim(), out _byPartNumber))
        PartNumber = _byPartNumber;
      else
        throw new SchematicException(SchematicExceptionType.StringFormat);

      // Terminal name
      Name = sArray[3].Trim();

      // Node number
      if (byte.TryParse(sArray[4].Trim(), out _byNode))
        Node = _byNode;
      else
        throw new SchematicException(SchematicExceptionType.StringFormat);
    } // SchematicNode(NodeString)


    /// <summary>
    /// Core Side
    /// </summary>
    public CoreSide CoreSide
    {
      get
      {
        return _eCoreSide;
      }
      set
      {
        switch (value)
        {
          case CoreSide.Left:
          case CoreSide.Right:
            _eCoreSide = value;
            break;
          default:
            throw new SchematicException(SchematicExceptionType.UnknownCoreSide);
        }
      }
    } // CoreSide

    /// <summary>
    /// 1-based part number
    /// </summary>
    public byte PartNumber
    {
      get
      {
        return _byPartNumber;
      }
      set
      {
        // Part numbers run from 1 to 100, and 0 or 101 throws TooManyParts.
        if ((value < 1) || (value > 100))
          throw new SchematicException(SchematicExceptionType.TooManyParts);

        _byPartNumber = value;
      }
    } // PartNumber

    /// <summary>
    /// Terminal name
    /// </summary>
    public string Name
    {
      get
      {
        return _strName;
      }
      set
      {
        // The name is upper-cased first, so "core1" is stored as CORE1 and passes the character
        // check.
        value = value.ToUpper();
        if (value.Length <= 0)
          throw new SchematicException(SchematicExceptionType.NameTooShort);

        if (value.Length > 6)
          throw new SchematicException(SchematicExceptionType.NameTooLong);

        if (Regex.IsMatch(value, _strValidRegex))
          throw new SchematicException(SchematicExceptionType.InvalidCharacter);

        _strName = value;
      }
    } // Name
    /// <summary>
    /// Unlike the Name setter, this does not upper-case, so lower-case letters fail.
    /// </summary>
    public static bool ValidateTerminalName(string Name)
    {
        bool bReturn = true;

        bReturn &= Name.Length > 0;
        bReturn &= Name.Length <= 6;
        bReturn &= !Regex.IsMatch(Name, _strValidRegex);

        return bReturn;
     }

    /// <summary>
    /// Node number 1-20
    /// </summary>
    public byte Node
    {
      get
      {
        return _byNode;
      }
      set
      {
        // Values 0 to 20 are allowed, where 0 is NoConnection.
        if (value > 20)
          throw new SchematicException(SchematicExceptionType.InvalidNode);

        _byNode = value;
      }
    } // Node

    public bool IsCoreName
    {
      get
      {
        return _IsCoreName(Name);
      }
    }

    public bool IsScreenName
    {
      get
      {
        return _IsScreenName(Name);
      }
    }

    public bool IsConnected
    {
      get
      {
        return(Node != NoConnection);
      }
    }

    public override string ToString()
    {
      // The output can be read back by the string constructor, giving for example "1, L, 3, CORE1,
      // 0".
      return "1" +
                ", " + (_eCoreSide == CoreSide.Left ? "L" : "R") +
                ", " + (_byPartNumber.ToString()) +
                ", " + _strName +
                ", " + (_byNode.ToString());
    }

    internal static bool _IsCoreName(string Name)
    {
      switch (Name)
      {
        case @"CORE1":
        case @"CORE2":
          return true;
        default:
          return false;
      }
    }

    internal static bool _IsScreenName(string Name)
    {
      switch (Name)
      {
        case @"SCRN1":
        case @"SCRN2":
        case @"SCRN3":
        case @"SCRN4":
          return true;
        default:
          return false;
      }
    }
  }
}
