using System;
using SchematicDefinition.Properties;

namespace SchematicDefinition;

/// <summary>
/// Represents the SchematicObject class to describes a winding in a schematic transformer defined in an XML file.
/// This class supports converting back and forth between a Graphical XML "notation" of the winding.
/// </summary>
public class SchematicWinding : SchematicPart
{
    private readonly SchematicNode _snHighNode;
    private readonly SchematicNode _snLowNode;
    /// <summary>
    /// Make a winding in the prototypical schematic
    /// </summary>
    /// <param name="NewSide">Side (left or right) of the schematic where the winding will be</param>
    /// <param name="NewPartNumber">Multi transformer (part Number) associated with winding</param>
    /// <param name="NewHighTerminalName">Name of the high winding</param>
    /// <param name="NewLowTerminalName">Name of the low winding</param>
    public SchematicWinding(CoreSide NewSide, byte NewPartNumber, string NewHighTerminalName, string NewLowTerminalName)
    {
        // Both nodes get the same side and part number, so the agreement checks in ValidateWinding
        // can only fail here on a core or screen name.
        _snHighNode = new SchematicNode(NewSide, NewPartNumber, NewHighTerminalName);
        _snLowNode = new SchematicNode(NewSide, NewPartNumber, NewLowTerminalName);
        ValidateWinding();
    }
    /// <summary>
    /// Same as the constructor above this one, only handles the case where the prototypical schematic is
    /// multi-winding
    /// </summary>
    /// <param name="NewSide"></param>
    /// <param name="NewPartNumber"></param>
    /// <param name="NewHighTerminalName"></param>
    /// <param name="NewLowTerminalName"></param>
    /// <param name="NewHighTerminalNode"></param>
    /// <param name="NewLowTerminalNode"></param>
    public SchematicWinding( CoreSide NewSide, byte NewPartNumber, string NewHighTerminalName, 
                               string NewLowTerminalName, byte NewHighTerminalNode, byte NewLowTerminalNode ) 
        : this(NewSide, NewPartNumber, NewHighTerminalName, NewLowTerminalName)
    {
        // This runs after the chained constructor, which has already validated names, side and
        // part number; the node numbers are then set directly.
        HighTerminalNode = NewHighTerminalNode;
        LowTerminalNode = NewLowTerminalNode;
        // The node setters call no check, so this second pass re-runs the same name, side and
        // part-number rules.
        ValidateWinding();
    }

    /// <summary>
    /// Construct a winding from raw names
    /// </summary>
    /// <param name="HighTerminal">Name of the first winding</param>
    /// <param name="LowTerminal">Name of the other winding</param>
    public SchematicWinding(string HighTerminal, string LowTerminal)
    {
        // Side and part number come from whatever SchematicNode parses out of each name, so two
        // names for different sides or transformers are rejected by ValidateWinding.
        _snHighNode = new SchematicNode(HighTerminal);
        _snLowNode = new SchematicNode(LowTerminal);
        ValidateWinding();
    }
    /// <summary>
    /// Construct a winding from existing nodes
    /// </summary>
    /// <param name="HighTerminal">Node of the first winding</param>
    /// <param name="LowTerminal">Node of the other winding</param>
    public SchematicWinding(SchematicNode HighTerminal, SchematicNode LowTerminal)
    {
        // The nodes are stored as given, not copied, so later changes made through the caller's
        // references bypass the checks done here.
        _snHighNode = HighTerminal;
        _snLowNode = LowTerminal;
        ValidateWinding();
    }

    /// <summary>
    /// Get/Set the part number of the transformer.
    /// </summary>
    public override byte PartNumber
    {
        get => _snHighNode.PartNumber;
        set
        {
            // Both nodes are set before validating, because a check between the two assignments
            // would see a part-number mismatch.
            _snHighNode.PartNumber = value;
            _snLowNode.PartNumber = value;
            ValidateWinding();
        }
    }

    /// <summary>
    /// Get/Set the side of the transformer that the winding belongs in.
    /// </summary>
    public override CoreSide CoreSide
    {
        get
        {
            // The getter validates first, so reading the side can throw if the nodes were left in
            // disagreement.
            ValidateWinding();
            return _snHighNode.CoreSide;
        }
        set
        {
            // Both sides are set before validating, because a check between the two assignments
            // would see a side mismatch.
            _snHighNode.CoreSide = value;
            _snLowNode.CoreSide = value;
            ValidateWinding();
        }
    }

    /// <summary>
    /// Get/Set the set of terminal names associated with the winding.
    /// </summary>
    public override string[] TerminalNames
    {
        get => new string[] { HighTerminalName, LowTerminalName };
        set
        {
            // Entries past the first two are ignored. The names go straight to the nodes, so the
            // core, screen and same-name checks of the named properties are skipped here.
            if (value.Length >= 2)
            {
                _snHighNode.Name = value[0];
                _snLowNode.Name = value[1];
            }
            else
            {
                throw new SchematicException( SchematicExceptionType.InvalidCharacter );
            };
        }
    }

    /// <summary>
    /// Get/Set the set of node numbers associated with the winding.
    /// </summary>
    public override byte[] NodeNumbers
    {
        get => new byte[] { _snHighNode.Node, _snLowNode.Node };
        set
        {
            // Entries past the first two are ignored, and node numbers are never validated.
            if (value.Length >= 2)
            {
                _snHighNode.Node = value[0];
                _snLowNode.Node = value[1];
            }
            else
            {
                throw new SchematicException( SchematicExceptionType.InvalidNode );
            };
        }
    }

    /// <summary>
    /// Get/Set the name of the high terminal.  An exception is thrown if you try to set it to the 
    /// LowTerminalName.
    /// </summary>
    public string HighTerminalName
    {
        get => _snHighNode.Name;
        set
        {
            // Core names are rejected before screen names, so a name matching both reports
            // WindingCoreName.
            if (SchematicNode._IsCoreName(value))
            {
                throw new SchematicException( SchematicExceptionType.WindingCoreName );
            }
            else
            {
                if( SchematicNode._IsScreenName(value)) 
                {
                    throw new SchematicException( SchematicExceptionType.WindingScreenName );
                }

                // Compared with the ordinal string equality operator, so names that differ only in
                // case count as different.
                if (value == LowTerminalName)
                {
                    throw new SchematicException( SchematicExceptionType.WindingHighLowName );
                }

                _snHighNode.Name = value;
                ValidateWinding();
            };
        }

    }
    /// <summary>
    /// Get/Set the name of the low terminal.  An exception is thrown if you try to set it to the HighTerminalName.
    /// </summary>
    public string LowTerminalName
    {
        get => _snLowNode.Name;
        set
        {
            if (SchematicNode._IsCoreName(value))
            {
                throw new SchematicException( SchematicExceptionType.WindingCoreName );
            }
            else
            {
                if (SchematicNode._IsScreenName(value))
                {
                    throw new SchematicException( SchematicExceptionType.WindingScreenName );
                }

                if (value == HighTerminalName)
                {
                    throw new SchematicException( SchematicExceptionType.WindingHighLowName );
                }

                _snLowNode.Name = value;
                ValidateWinding();
            };
        }

    }
    /// <summary>
    /// Get/Set the high terminals node association with this winding.
    /// </summary>
    public byte HighTerminalNode
    {
        get => _snHighNode.Node;
        // Unlike the name setters, this runs no validation.
        set { _snHighNode.Node = value; }
    }
    /// <summary>
    /// Get/Set the low terminals node association with this winding.
    /// </summary>
    public byte LowTerminalNode
    {
        get => _snLowNode.Node;
        set { _snLowNode.Node = value; }
    }
    /// <summary>
    /// The order of checks fixes which error is reported when several rules fail: core names first,
    /// then screen names, then side, then part number.
    /// </summary>
    private void ValidateWinding()
    {
        if (_snHighNode.IsCoreName)
        {
            throw new SchematicException( SchematicExceptionType.WindingCoreName );
        }

        if (_snHighNode.IsScreenName)
        {
            throw new SchematicException( SchematicExceptionType.WindingScreenName );
        }

        if (_snLowNode.IsCoreName)
        {
            throw new SchematicException( SchematicExceptionType.WindingCoreName );
        }

        if (_snLowNode.IsScreenName)
        {
            throw new SchematicException( SchematicExceptionType.WindingScreenName );
        }

        if (_snHighNode.CoreSide != _snLowNode.CoreSide)
        {
            throw new SchematicException( SchematicExceptionType.WindingCoreSideAgreement );
        }

        if (_snHighNode.PartNumber != _snLowNode.PartNumber)
        {
            // A part-number mismatch throws a plain Exception with a localized message, not a
            // SchematicException, so handlers that catch only SchematicException miss it.
            throw new Exception(Resources.HiLoNodeNotAgree);
        };
    }

    public override string ToString()
    {
        // GetSchematicLines is built twice, once for each element; the result looks like "{high},
        // {low}".
        return "{" + GetSchematicLines()[0] + "}, {" + GetSchematicLines()[1] + "}";
    }
    /// <summary>
    /// Form the node string associated with the high node.
    /// </summary>
    public string HighNodeString()
    {
        return _snHighNode.ToString();
    }
    /// <summary>
    /// Form the node string associated with the low node
    /// </summary>
    public string LowNodeString()
    {
        return _snLowNode.ToString();
    }

    /// <summary>
    /// Returns true, this object  is a winding object
    /// </summary>
    public override bool IsWinding
    {
        get => true;
    }
    /// <summary>
    /// Returns the nodes associated with this winding.
    /// </summary>
    public override SchematicNode[] Nodes
    {
        get => new[] { _snHighNode, _snLowNode };
    }

    /// <summary>
    /// Get the schematic line that will be inserted into the winding table.
    /// </summary>
    /// <returns></returns>
    public override string[] GetSchematicLines()
    {
        return new[] { HighNodeString(), LowNodeString() };
    }

    /// <summary>
    /// Verifies that the names pass the standard
    /// </summary>
    /// <param name="HighTerminal"></param>
    /// <param name="LowTerminal"></param>
    /// <returns></returns>
    public static bool ValidateTerminalNames(string HighTerminal, string LowTerminal)
    {
        // Every rule is combined into one flag, so the result reports whether the pair passes, not
        // which rule failed.
        bool RetVal = true;
        RetVal &= SchematicNode.ValidateTerminalName(HighTerminal);
        RetVal &= SchematicNode.ValidateTerminalName(LowTerminal);
        RetVal &= (HighTerminal != LowTerminal);
        // The reserved names are compared literally and are case-sensitive, unlike the _IsCoreName
        // and _IsScreenName checks used by the setters, whose rules may differ.
        RetVal &= (HighTerminal != "CORE1");
        RetVal &= (HighTerminal != "CORE2");
        RetVal &= (HighTerminal != "CORE3");
        RetVal &= (HighTerminal != "CORE4");
        RetVal &= (HighTerminal != "SCRN1");
        RetVal &= (HighTerminal != "SCRN2");
        RetVal &= (HighTerminal != "SCRN3");
        RetVal &= (HighTerminal != "SCRN4");

        RetVal &= (LowTerminal != "CORE1");
        RetVal &= (LowTerminal != "CORE2");
        RetVal &= (LowTerminal != "CORE3");
        RetVal &= (LowTerminal != "CORE4");
        RetVal &= (LowTerminal != "SCRN1");
        RetVal &= (LowTerminal != "SCRN2");
        RetVal &= (LowTerminal != "SCRN3");
        RetVal &= (LowTerminal != "SCRN4");
        return RetVal;
    }
}
