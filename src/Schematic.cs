using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SchematicDefinition
{
  /// <summary>
  /// The schematic consists of two sides and windings that run between them
  /// </summary>
  public class Schematic
  {

    /// <summary>
    /// Named SchematicParts on the schematic
    /// </summary>
    private readonly List<SchematicPart> _spParts;

    /// <summary>
    /// Count of parts
    /// </summary>
    public byte PartCount
    {
      // Yes this means that we can't have more than 255 terminals.
      get { return (byte)_spParts.Count; }
    }

    /// <summary>
    /// All parts in the schematic
    /// </summary>
    public SchematicPart[] Parts
    {
      get
      {
        // A new array is built on each call, so callers can change it without touching the part
        // list, though the parts in it are the same objects.
        return _spParts.ToArray();
      }
    }

    /// <summary>
    /// Nodes in the schematic
    /// </summary>
    public SchematicNode[] Nodes
    {
      get
      {
        // Nodes come out in part order, and a winding adds all of its nodes in turn.
        var lsn = new List<SchematicNode>();
        foreach (var spItem in _spParts)
          lsn.AddRange(spItem.Nodes);
        return lsn.ToArray();
      }
    }

    /// <summary>
    /// Windings included in the schematic
    /// </summary>
    public SchematicWinding[] Windings
    {
      get { return GetWindings(); }
    }

    public SchematicWinding[] LeftWindings
    {
      get { return GetWindings(CoreSide.Left); }
    }

    public SchematicWinding[] RightWindings
    {
      get { return GetWindings(CoreSide.Right); }
    }


    /// <summary>
    /// All screens
    /// </summary>
    public SchematicScreen[] Screens
    {
      get
      {
        return GetScreens();
      }
    }

    /// <summary>
    /// Left screens
    /// </summary>
    public SchematicScreen[] LeftScreens
    {
      get
      {
        return GetScreens(CoreSide.Left);
      }
    }

    /// <summary>
    /// Right screens
    /// </summary>
    public SchematicScreen[] RightScreens
    {
      get
      {
        return GetScreens(CoreSide.Right);
      }
    }

    /// <summary>
    /// All cores
    /// </summary>
    public SchematicCore[] Cores
    {
      get
      {
        return GetCores();
      }
    }

    /// <summary>
    /// Left core
    /// </summary>
    public SchematicCore[] LeftCores
    {
      get
      {
        return GetCores(CoreSide.Left);
      }
    }

    /// <summary>
    /// Right core
    /// </summary>
    public SchematicCore[] RightCores
    {
      get
      {
        return GetCores(CoreSide.Right);
      }
    }

    /// <summary>
    /// Construct a schematic
    /// </summary>
    public Schematic()
    {
      // The starting capacity of 100 matches the highest part number that SchematicNode.PartNumber
      // accepts.
      _spParts = new List<SchematicPart>(100);
    }

    /// <summary>
    /// Make sure part numbers are monotonically increasing.
    /// </summary>
    private void RenumberParts()
    {
      // Part numbers are 1-based and follow list order, so index 0 gets 1, index 1 gets 2, and so
      // on.
      for (byte i = 0; i < PartCount; i++)
        _spParts[i].PartNumber = (byte)(i + 1);
    }

    /// <summary>
    /// Add a part to the schematic at the end
    ///   - Core and Screen Modules can not be added to a side if there is already one there
    ///   - Core "Module" can only be  CORE1 or CORE2
    ///   - Screen "Module" can only be SCRN1, SCRN2, SCRN3 or SCRN4
    ///   - part number is this part also
    /// </summary>
    /// <param name="NewPart">New part to add</param>
    public void AddPart(SchematicPart NewPart)
    {
      // This becomes true if at least one terminal name of the new part is not yet used on its
      // side.
      bool bHasUnique = false; // valid only after the foreach loop

      // Check if is a Winding
      if (NewPart.GetType() == typeof(SchematicWinding))
      {
        // No checking
      }
      else if (NewPart.GetType() == typeof(SchematicCore))
      {
        // Check the type is valid
        switch (GetCores().Length)
        {
          // Fewer than two cores installed - so the new core can be installed
          case 0:
          // Only one core may sit on a side, so with one core present the new core is moved to the
          // other side.
          case 1:
            // Check the side is valid
            if (GetCores(NewPart.CoreSide).Length >= 1)
              NewPart.CoreSide = OpposingCoreSide(NewPart.CoreSide);

            // Check the terminal name
            var strAvailableNames = GetAvailableCoreNames();
            // An unknown or already used core name is replaced by the first free one, so with
            // CORE1 taken a new core becomes CORE2.
            if (!strAvailableNames.Contains(NewPart.TerminalNames[0]))
              NewPart.TerminalNames = new[] { strAvailableNames[0] };
            break;
          // With two cores present no name is free, so the part is rejected before any name
          // lookup.
          case 2:
          default:
            // too many cores
            throw new SchematicException(SchematicExceptionType.CoreCount);
        }
      }
      else if (NewPart.GetType() == typeof(SchematicScreen))
      {
        // Check the type is valid
        switch (GetScreens().Length)
        {
          // Fewer than four screens installed - so the new screen can be installed
          case 0:
          case 1:
          case 2:
          // Each side holds at most two screens, and a screen that would be the third on its side
          // is moved to the other side.
          case 3:
            // Check the side is valid
            if (GetScreens(NewPart.CoreSide).Length >= 2)
              NewPart.CoreSide = OpposingCoreSide(NewPart.CoreSide);

            // Check the terminal name
            var strAvailableNames = GetAvailableScreenNames();
            // An unknown or used screen name is replaced by the lowest free name, so with SCRN1
            // and SCRN3 taken it becomes SCRN2.
            if (!strAvailableNames.Contains(NewPart.TerminalNames[0]))
              NewPart.TerminalNames = new[] { strAvailableNames[0] };
            break;
          case 4:
          default:
            // too many screens
            throw new SchematicException(SchematicExceptionType.ScreenCount);
        }
      }

      // Check for a name that appears on the opposing side.
      var lstHas = GetTerminalNames(OpposingCoreSide(NewPart.CoreSide));
      // A terminal name may not appear on both sides, so any match with the opposing side rejects
      // the part.
      foreach (var s in NewPart.TerminalNames)
        if (lstHas.Contains(s))
          throw new SchematicException(SchematicExceptionType.TerminalNameSideConflict);

      // Check to see that this is not a set of two conflicting names
      var lstDoesHave = GetTerminalNames(NewPart.CoreSide);
      // A part whose names all exist on its side already is rejected, but a part that shares one
      // name and adds a new one is accepted.
      foreach (var s in NewPart.TerminalNames)
        bHasUnique |= !lstDoesHave.Contains(s);

      // Checks run before the part number is set and before the add, so a rejected part leaves the
      // list as it was.
      if (!bHasUnique)
        throw new SchematicException(SchematicExceptionType.NoUniqueTerminalNames);

      // Set the part number for the new part we are adding 
      NewPart.PartNumber = (byte)(PartCount + 1);

      // Add this to the end, the part number will match.
      _spParts.Add(NewPart);
    } // AddPart

    /// <summary>
    /// Check terminal names of a part; returns true if there is an error
    /// </summary>
    public bool CheckTerminalNames(SchematicPart NewPart, bool bt1, bool bt2)
    {
      // bt1 and bt2 tell whether the first and second terminal names already exist.
      bool bHasUnique = false; // valid only after the foreach loop
      bool bERROR;

      // Failures are shown in a message box and returned as true instead of being thrown to the
      // caller.
      try
      {
        // Check for a name that appears on the opposing side.
        var lstHas = GetTerminalNames(OpposingCoreSide(NewPart.CoreSide));
        foreach (var s in NewPart.TerminalNames)
          if (lstHas.Contains(s))
            throw new SchematicException(SchematicExceptionType.TerminalNameSideConflict);

        var lstDoesHave = GetTerminalNames(NewPart.CoreSide);

        //Check pairs of terminals
        if (bt1 & bt2)  //both existing
          bHasUnique = true;
        else if (!bt1 & bt2)  //first new
          bHasUnique = true;
        else if (bt1 & !bt2)  //second new
          bHasUnique = true;
        else   //both new - need this check
        {
          // The both-new branch reads TerminalNames[1], so it expects a part with two terminal
          // names, such as a winding.
          if (lstDoesHave.Contains(NewPart.TerminalNames[0]) && (lstDoesHave.Contains(NewPart.TerminalNames[1])))
            bHasUnique = false;
          else
            bHasUnique = true;
        }//else
        
        if (!bHasUnique)
          throw new SchematicException(SchematicExceptionType.NoUniqueTerminalNames);

        bERROR = false;
      } //try
      catch (Exception e)
      {
        bERROR = true;
        MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK);
      }

      return bERROR;
    }// CheckTerminalNames()

    // this function was added for add as well as renaming terminal names in winding
    // data structure -------------
    /// <summary>
    /// Add a part to the schematic at the end and rename terminals
    ///   - Core and Screen Modules can not be added to a side if there is already one there
    ///   - Core "Module" can only be  CORE1 or CORE2
    ///   - Screen "Module" can only be SCRN1, SCRN2, SCRN3, or SCRN4
    ///   - changes the part number of winding to RenamePartNumber
    /// </summary>
    /// <param name="NewPart">New part to modify for SchematicWinding only</param>
    public void AddPartRename(SchematicPart NewPart, bool Rename, byte RenamePartNumber)
    {
      // This path takes the part number from RenamePartNumber rather than from the count, so the
      // same part number can be re-added after RemovePartNumberRename.
      bool bHasUnique = false; // valid only after the foreach loop

      // Check if is a Winding
      if (NewPart.GetType() == typeof(SchematicWinding))
      {
        // No checking
      }
      else if (NewPart.GetType() == typeof(SchematicCore))
      {
        // Check the type is valid
        switch (GetCores().Length)
        {
          // Fewer than two cores installed - so the new core can be installed
          case 0:
          case 1:
            // Check the side is valid
            if (GetCores(NewPart.CoreSide).Length >= 1)
              NewPart.CoreSide = OpposingCoreSide(NewPart.CoreSide);

            // Check the terminal name
            var strAvailableNames = GetAvailableCoreNames();
            if (!strAvailableNames.Contains(NewPart.TerminalNames[0]))
              NewPart.TerminalNames = new[] { strAvailableNames[0] };
            break;
          case 2:
          default:
            // too many cores
            throw new SchematicException(SchematicExceptionType.CoreCount);
        }
      }
      else if (NewPart.GetType() == typeof(SchematicScreen))
      {
        // Check the type is valid
        switch (GetScreens().Length)
        {
          // Fewer than four screens installed - so the new screen can be installed
          case 0:
          case 1:
          case 2:
          case 3:
            // Check the side is valid
            if (GetScreens(NewPart.CoreSide).Length >= 2)
              NewPart.CoreSide = OpposingCoreSide(NewPart.CoreSide);

            // Check the terminal name
            var strAvailableNames = GetAvailableScreenNames();
            if (!strAvailableNames.Contains(NewPart.TerminalNames[0]))
              NewPart.TerminalNames = new[] { strAvailableNames[0] };
            break;
          case 4:
          default:
            // too many screens
            throw new SchematicException(SchematicExceptionType.ScreenCount);
        }
      }

      // Check for a name that appears on the opposing side.
      var lstHas = GetTerminalNames(OpposingCoreSide(NewPart.CoreSide));
      foreach (var s in NewPart.TerminalNames)
        if (lstHas.Contains(s))
          throw new SchematicException(SchematicExceptionType.TerminalNameSideConflict);

      // Check to see that this is not a set of two conflicting names
      var lstDoesHave = GetTerminalNames(NewPart.CoreSide);
      foreach (var s in NewPart.TerminalNames)
        bHasUnique |= !lstDoesHave.Contains(s);

      // As in AddPart, a part whose names are all used on its side is rejected before anything
      // changes.
      if (!bHasUnique)
        throw new SchematicException(SchematicExceptionType.NoUniqueTerminalNames);

      // Set the part number for the new part we are adding 
      NewPart.PartNumber = RenamePartNumber;

      // Add this to the end
      _spParts.Add(NewPart);

      //Sort list by PartNumber
      _spParts.Sort((NewPart1, NewPart2) => NewPart1.PartNumber - NewPart2.PartNumber);

    } // AddPartRename


    /// <summary>
    /// Lists core names not yet taken, in order, so index 0 is always the lowest free name.
    /// </summary>
    private string[] GetAvailableCoreNames()
    {
      var lscAdded = GetCores();
      var lbAvail = new[] { true, true };
      var lsRetVal = new List<string>(2);

      // A core with a name outside CORE1 and CORE2 throws CoreName rather than being skipped.
      foreach (var scCore in lscAdded)
      {
        switch (scCore.TerminalNames[0])
        {
          case "CORE1":
            lbAvail[0] = false;
            break;
          case "CORE2":
            lbAvail[1] = false;
            break;
          default:
            throw new SchematicException(SchematicExceptionType.CoreName);
        }
      }

      // A true entry at index i gives the name "CORE" + (i + 1), so index 0 gives CORE1.
      for (int i = 0; i < lbAvail.Length; i++)
        if (lbAvail[i])
          lsRetVal.Add(@"CORE" + (i + 1));

      return lsRetVal.ToArray();
    }

    /// <summary>
    /// The list starts with capacity 2, but it may return up to four names.
    /// </summary>
    public string[] GetAvailableScreenNames()
    {
      var lscAdded = GetScreens();
      var lbAvail = new[] { true, true, true, true };
      var lsRetVal = new List<string>(2);

      foreach (var scScreen in lscAdded)
      {
        switch (scScreen.TerminalNames[0])
        {
          case "SCRN1":
            lbAvail[0] = false;
            break;
          case "SCRN2":
            lbAvail[1] = false;
            break;
          case "SCRN3":
            lbAvail[2] = false;
            break;
          case "SCRN4":
            lbAvail[3] = false;
            break;
          default:
            throw new SchematicException(SchematicExceptionType.ScreenName);
        }
      }

      // A true entry at index i gives "SCRN" + (i + 1), so with none used the result is SCRN1 to
      // SCRN4.
      for (int i = 0; i < lbAvail.Length; i++)
        if (lbAvail[i])
          lsRetVal.Add(@"SCRN" + (i + 1));

      return lsRetVal.ToArray();
    }

    public void AddCore(CoreSide PreferedCoreSide)
    {
      // The name CORE1 is only a first choice; AddPart swaps it for a free name and may move the
      // side.
      AddPart(new SchematicCore(PreferedCoreSide, (byte)(PartCount + 1),"CORE1",SchematicNode.NoConnection));
    }

    public void AddScreen(CoreSide PreferedCoreSide)
    {
      AddPart(new SchematicScreen(PreferedCoreSide, (byte)(PartCount + 1), "SCRN1", SchematicNode.NoConnection));
    }

    public void AddScreen(CoreSide PreferedCoreSide, byte Node)
    {
      AddPart(new SchematicScreen(PreferedCoreSide, (byte)(PartCount + 1), "SCRN1", Node));
    }

    public void AddWinding(CoreSide Side, string HighTerminalName, string LowTerminalName)
    {
      // Both nodes take the next part number and the same side; AddPart sets the part number again
      // anyway.
      AddPart(new SchematicWinding(new SchematicNode(Side, (byte)(PartCount + 1), HighTerminalName),
                                   new SchematicNode( Side, (byte)(PartCount + 1), LowTerminalName)));
    }

    /// <summary>
    /// PARAMATER: Part number for the new part to be added is specified - if nothing added before, part number has to be 1
    /// </summary>
    /// <param name="NewPartNumber"> Part number (1-based) after the insert</param>
    /// <param name="NewPart">New part to insert</param>
    public void InsertPartNumber(byte NewPartNumber, SchematicPart NewPart)
    {

      // Move up all parts after this one
      for (var byI = (byte)(NewPartNumber - 1); byI < PartCount; byI++)
      {
        // Each part from the insert point on moves up by one, so part 3 becomes part 4 when
        // inserting at 3.
        _spParts[byI].PartNumber = (byte)(byI + 2);
      }

      // NewPartNumber runs from 1 to PartCount + 1, and 1 is the only value when the list is
      // empty.
      NewPart.PartNumber = NewPartNumber;      

      // Add the new part to the list
      // Index = Offset of PartNumber - 1
      _spParts.Insert(NewPartNumber - 1, NewPart);
    } // InsertPartNumber

    /// <summary>
    /// Remove a node
    /// </summary>
    /// <param name="PartNumberToRemove">1 Based Terminal to move</param>
    public void RemovePartNumber(byte PartNumberToRemove)
    {
      // The list index is one less than the 1-based part number.
      _spParts.RemoveAt(PartNumberToRemove - 1);
      RenumberParts();
    } // RemovePartNumber

    // added for renaming terminals in winding
    // data structure ------------
    /// <summary>
    /// Remove a node without renumbering
    /// </summary>
    /// <param name="PartNumberToRemove">1 Based Terminal to move</param>
    public void RemovePartNumberRename(byte PartNumberToRemove)
    {
      // The remaining parts keep their old numbers, so there is a gap until a part is added with
      // AddPartRename.
      _spParts.RemoveAt(PartNumberToRemove - 1);
    } // RemovePartNumberRename


    public void MovePart(byte PartNumber, byte NewPartNumber)
    {
      // The part is taken before removal because the renumbering shifts every index after it.
      var spToMove = _spParts[PartNumber - 1];
      RemovePartNumber(PartNumber);
      // NewPartNumber counts positions after the removal, so moving part 2 to 5 puts it at
      // position 5 of the shorter list.
      InsertPartNumber(NewPartNumber, spToMove);
    }

    /// <summary>
    /// Array of all parts in the schematic
    /// </summary>
    private SchematicPart[] GetParts()
    {
      return _spParts.ToArray();
    }

    /// <summary>
    /// Array of all parts in the schematic for the side specified
    /// </summary>
    private SchematicPart[] GetParts(CoreSide Side)
    {
      // The list holds every part type on the side, windings, cores and screens alike.
      var lsp = new List<SchematicPart>(100);
      foreach (var spNext in _spParts)
        if (spNext.CoreSide == Side)
          lsp.Add(spNext);

      return lsp.ToArray();
    }

    /// <summary>
    /// All Windings included in the schematic
    /// </summary>
    private SchematicWinding[] GetWindings()
    {
      var lsw = new List<SchematicWinding>(100);
      foreach (var spi in _spParts)
      {
        // An exact type match is used, so a subclass of SchematicWinding would not be counted.
        if (spi.GetType() == typeof(SchematicWinding))
          lsw.Add((SchematicWinding)spi);
      }

      return lsw.ToArray();
    }

    /// <summary>
    /// Windings included in the schematic on a side
    /// </summary>
    private SchematicWinding[] GetWindings(CoreSide Side)
    {
      var lsw = new List<SchematicWinding>(100);
      foreach (var spi in _spParts)
      {
        if (spi.GetType() != typeof(SchematicWinding))
          continue;

        if (spi.CoreSide == Side)
          lsw.Add((SchematicWinding)spi);
      }

      return lsw.ToArray();
    }

    /// <summary>
    /// Get all cores
    /// </summary>
    private SchematicCore[] GetCores()
    {
      var lsc = new List<SchematicCore>(2);
      foreach (var spi in _spParts)
      {
        // Exact type matching here matches the typeof checks in AddPart.
        if (spi.GetType() != typeof(SchematicCore))
          continue;
        
        lsc.Add((SchematicCore)spi);
      }
      return lsc.ToArray();
    }

    /// <summary>
    /// Get cores for a side
    /// </summary>
    private SchematicCore[] GetCores(CoreSide Side)
    {
      var lsc = new List<SchematicCore>(1);
      foreach (var spi in _spParts)
      {
        if (spi.GetType() != typeof(SchematicCore))
          continue;

        if (spi.CoreSide == Side)
          lsc.Add((SchematicCore)spi);
      }

      return lsc.ToArray();
    }

    /// <summary>
    /// Get all Screens
    /// </summary>
    private SchematicScreen[] GetScreens()
    {
      var lss = new List<SchematicScreen>(4);
      foreach (var spi in _spParts)
      {
        if (spi.GetType() != typeof(SchematicScreen))
          continue;
        
        lss.Add((SchematicScreen)spi);
      }
      return lss.ToArray();
    }

    /// <summary>
    /// Get screens for a side
    /// </summary>
    private SchematicScreen[] GetScreens(CoreSide Side)
    {
      var lss = new List<SchematicScreen>(2);
      foreach (var spi in _spParts)
      {
        if (spi.GetType() != typeof(SchematicScreen))
          continue;

        if (spi.CoreSide == Side)
          lss.Add((SchematicScreen)spi);
      }

      return lss.ToArray();
    }

    /// <summary>
    /// Get the opposing side
    /// </summary>
    /// <param name="Side">Given Side</param>
    /// <returns>The opposite of the specified side</returns>
    private static CoreSide OpposingCoreSide(CoreSide Side)
    {
      // Only Left and Right have an opposite; any other value throws UnknownCoreSide.
      switch (Side)
      {
        case CoreSide.Right:
          return CoreSide.Left;
        case CoreSide.Left:
          return CoreSide.Right;
        default:
          throw new SchematicException(SchematicExceptionType.UnknownCoreSide);
      }
    }

    /// <summary>
    /// Array of terminal names for the schematic
    /// </summary>
    private string[] GetTerminalNames()
    {
      var lsRetVal = new List<string>(200);

      // Names are added once without duplicates and then all of them again through AddRange.
      foreach (var spi in GetParts())
      {
        foreach (var sTerm in spi.TerminalNames)
        {
          if (lsRetVal.Contains(sTerm))
            continue;
          lsRetVal.Add(sTerm);
        }
        lsRetVal.AddRange(spi.TerminalNames);
      }

      return lsRetVal.ToArray();
    }

    /// <summary>
    /// Array of terminal names for a side
    /// </summary>
    private string[] GetTerminalNames(CoreSide Side)
    {
      var lsRetVal = new List<string>(200);

      // Duplicates are left out, so each name appears once, in part order.
      foreach (var spi in GetParts(Side))
      {
        foreach (var sTerm in spi.TerminalNames)
        {
          if (lsRetVal.Contains(sTerm))
            continue;
          lsRetVal.Add(sTerm);
        }
      }

      return lsRetVal.ToArray();
    } // GetTerminalNames(CoreSide)

    /// <summary>
    /// Validate terminal names
    /// Returns true if the Names are OK
    /// </summary>
    /// <param name="Side">Side for which we are testing the terminal names</param>
    /// <param name="HighTerminal">HighTerminalName</param>
    /// <param name="LowTerminal">LowTerminalName</param>
    public bool ValidateNewWindingTerminalNames(CoreSide Side, string HighTerminal, string LowTerminal)
    {
      bool bReturn = true;
      // Names already on this side may be shared with one terminal but not with both.
      var sLH = GetTerminalNames(Side);
      // Names on the opposing side may not be used by either terminal.
      var sLhOpposite = GetTerminalNames(OpposingCoreSide(Side));

      // Checks are combined with &= so every check runs and any failure gives false.
      bReturn &= SchematicWinding.ValidateTerminalNames(HighTerminal, LowTerminal);
      bReturn &= !sLhOpposite.Contains(HighTerminal);
      bReturn &= !sLhOpposite.Contains(LowTerminal);

      bool bHas1 = sLH.Contains(HighTerminal);
      bool bHas2 = sLH.Contains(LowTerminal);
      // A winding reusing one existing name on its side is allowed; reusing two is not.
      bReturn &= !(bHas1 && bHas2);

      return bReturn;
    }
  }
}
