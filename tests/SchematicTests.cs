/*
 * Checks how a Schematic places parts: cores and screens are assigned to sides and given generated
 * names, windings must follow name rules, and parts are renumbered after moves, inserts and
 * removals. Order reduces the part list to number-plus-first-name tokens, so one string assertion
 * checks both order and numbering. The last test drives the modal message-box path of
 * CheckTerminalNames with a Windows Forms timer.
 */
using System.Linq;
using System.Windows.Forms;
using SchematicDefinition.Properties;
using Xunit;
using static SchematicDefinition.Tests.PartTests;

namespace SchematicDefinition.Tests
{
  /// <summary>
  /// Placement, naming, numbering and validation rules of a Schematic.
  /// </summary>
  public class SchematicTests
  {
    /// <summary>
    /// Part numbers and first terminal names in list order, such as "1A 2C".
    /// </summary>
    private static string Order(Schematic Sch)
    {
      // Part 2 whose first name is C gives "2C".
      return string.Join(" ", Sch.Parts.Select(spPart => spPart.PartNumber + spPart.TerminalNames[0]));
    }

    /// <summary>
    /// A schematic with the left windings A-B, C-D and E-F as parts 1 to 3.
    /// </summary>
    private static Schematic ThreeWindings()
    {
      // Each call builds a new schematic, so tests share no state.
      var schNew = new Schematic();
      schNew.AddWinding(CoreSide.Left, "A", "B");
      schNew.AddWinding(CoreSide.Left, "C", "D");
      schNew.AddWinding(CoreSide.Left, "E", "F");
      return schNew;
    }

    [Fact]
    public void CoresAndScreensArePlacedAndNamed()
    {
      var schNew = new Schematic();
      schNew.AddCore(CoreSide.Left);
      // The second core added to the left lands on the right as CORE2, and a third core fails.
      schNew.AddCore(CoreSide.Left);
      Assert.Equal("CORE1", schNew.LeftCores.Single().TerminalNames[0]);
      Assert.Equal("CORE2", schNew.RightCores.Single().TerminalNames[0]);
      Fails(Resources.UnknownIssue, () => schNew.AddCore(CoreSide.Right));

      schNew.AddScreen(CoreSide.Left);
      // The second argument becomes this screen's node number, as Nodes[3] checks at the end.
      schNew.AddScreen(CoreSide.Left, 4);
      Assert.Equal(new[] { "SCRN3", "SCRN4" }, schNew.GetAvailableScreenNames());
      // The left side already holds two screens, so this third screen goes to the right as SCRN3,
      // part 5.
      schNew.AddScreen(CoreSide.Left);
      Assert.Equal(new[] { "SCRN1", "SCRN2" }, schNew.LeftScreens.Select(ssScreen => ssScreen.TerminalNames[0]));
      Assert.Equal("1, R, 5, SCRN3, 0", schNew.RightScreens.Single().GetSchematicLines()[0]);
      schNew.AddScreen(CoreSide.Right);
      Assert.Empty(schNew.GetAvailableScreenNames());
      Fails(Resources.UnknownIssue, () => schNew.AddScreen(CoreSide.Left));

      Assert.Equal(2, schNew.Cores.Length);
      Assert.Equal(4, schNew.Screens.Length);
      // Cores come before screens in the list even though they were added in mixed order.
      Assert.Equal("1CORE1 2CORE2 3SCRN1 4SCRN2 5SCRN3 6SCRN4", Order(schNew));
      Assert.Equal(4, schNew.Nodes[3].Node);
    }

    [Fact]
    public void WindingsAreAddedWithTheirNameRules()
    {
      var schNew = new Schematic();
      schNew.AddWinding(CoreSide.Left, "H1", "X1");
      // The part number 9 given here is replaced by list position, so this winding becomes part 2.
      schNew.AddPart(new SchematicWinding(CoreSide.Right, 9, "H2", "X2"));
      // X1 may be reused as the high name of another winding, but H1 as a low name fails on either
      // side.
      schNew.AddPart(new SchematicWinding(CoreSide.Left, 9, "X1", "Y1"));
      Fails(Resources.UnknownIssue, () => schNew.AddWinding(CoreSide.Right, "H3", "H1"));
      Fails(Resources.UnknownIssue, () => schNew.AddWinding(CoreSide.Left, "Y1", "H1"));

      Assert.Equal(3, schNew.PartCount);
      Assert.Equal("1H1 2H2 3X1", Order(schNew));
      Assert.Equal(3, schNew.Windings.Length);
      // Nodes lists both terminals of each winding in part order, so X1 appears twice.
      Assert.Equal(new[] { "H1", "X1", "H2", "X2", "X1", "Y1" }, schNew.Nodes.Select(snNode => snNode.Name));
      Assert.Equal(new[] { "X1", "Y1" }, schNew.LeftWindings[1].TerminalNames);
      Assert.Equal("{1, R, 2, H2, 0}, {1, R, 2, X2, 0}", schNew.RightWindings.Single().ToString());
    }

    [Fact]
    public void PartsAreReorderedAndRenumbered()
    {
      var schNew = ThreeWindings();
      // Part 1 moves to position 3 and the others shift up: A C E becomes C E A, renumbered by
      // position.
      schNew.MovePart(1, 3);
      Assert.Equal("1C 2E 3A", Order(schNew));
      // The inserted winding takes position 2 whatever number it was built with, and later parts
      // move down.
      schNew.InsertPartNumber(2, new SchematicWinding(CoreSide.Left, 1, "G", "H"));
      Assert.Equal("1C 2G 3E 4A", Order(schNew));
      schNew.RemovePartNumber(1);
      Assert.Equal("1G 2E 3A", Order(schNew));
    }

    [Fact]
    public void WindingIsRenamedInPlace()
    {
      var schNew = ThreeWindings();
      // Unlike RemovePartNumber, this leaves a gap: the remaining parts keep numbers 1 and 3.
      schNew.RemovePartNumberRename(2);
      Assert.Equal("1A 3E", Order(schNew));
      // The new winding fills the gap at number 2 although it was built as part 1.
      schNew.AddPartRename(new SchematicWinding(CoreSide.Left, 1, "C2", "D"), true, 2);
      Assert.Equal("1A 2C2 3E", Order(schNew));
    }

    [Fact]
    public void NewWindingNamesAreValidated()
    {
      var schNew = ThreeWindings();
      schNew.AddWinding(CoreSide.Right, "H2", "X2");
      // Names are checked across the whole schematic: X2 on the right side blocks a left winding,
      // and a screen name is refused.
      Assert.True(schNew.ValidateNewWindingTerminalNames(CoreSide.Left, "A", "G"));
      Assert.False(schNew.ValidateNewWindingTerminalNames(CoreSide.Left, "A", "B"));
      Assert.False(schNew.ValidateNewWindingTerminalNames(CoreSide.Left, "G", "X2"));
      Assert.False(schNew.ValidateNewWindingTerminalNames(CoreSide.Right, "H", "SCRN1"));
    }

    [Fact]
    public void TerminalNameErrorsAreShownInAMessageBox()
    {
      var schNew = ThreeWindings();
      // These calls run before the timer starts, so the test can only finish if neither of them
      // opens a modal box.
      Assert.False(schNew.CheckTerminalNames(new SchematicWinding(CoreSide.Left, 4, "A", "G"), true, false));
      Assert.False(schNew.CheckTerminalNames(new SchematicWinding(CoreSide.Left, 4, "A", "B"), true, true));

      // The message box is modal, so a timer on its message loop closes it.
      int iClosed = 0;
      using (var tmClose = new Timer { Interval = 200 })
      {
        // Each tick closes at most one open form and counts it.
        tmClose.Tick += (Sender, Args) =>
        {
          foreach (Form fmOpen in Application.OpenForms)
          {
            iClosed++;
            fmOpen.Close();
            break;
          }
        };
        tmClose.Start();
        // Each of these calls must return true after its box is closed; the count of 2 below shows
        // that two forms were closed.
        Assert.True(schNew.CheckTerminalNames(new SchematicWinding(CoreSide.Right, 4, "G", "B"), false, true));
        Assert.True(schNew.CheckTerminalNames(new SchematicWinding(CoreSide.Left, 4, "A", "B"), false, false));
      }
      Assert.Equal(2, iClosed);
    }
  }
}
