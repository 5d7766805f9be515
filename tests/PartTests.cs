/*
 * Checks how node lines are parsed and written back, and how the winding, core and screen parts
 * built from them behave. Each line holds a leading field, a side letter, a part number, a
 * terminal name and a node number. The tests check both the text each part produces and the exact
 * SchematicException message that each broken rule raises. Fails is the helper shared with
 * SchematicTests, which imports it statically.
 */
using System;
using SchematicDefinition.Properties;
using Xunit;

namespace SchematicDefinition.Tests
{
  /// <summary>
  /// Node lines, windings, cores, screens and the classification of connection lines.
  /// </summary>
  public class PartTests
  {
    /// <summary>
    /// Asserts that the action throws a SchematicException with the given message.
    /// </summary>
    internal static void Fails(string Message, Action Act)
    {
      // Assert.Throws matches the exact type, so an exception derived from SchematicException
      // would also fail the test.
      Assert.Equal(Message, Assert.Throws<SchematicException>(Act).Message);
    }

    [Fact]
    public void NodeLineIsReadAndWrittenBack()
    {
      Assert.Equal("1, R, 6, HIN1, 8", new SchematicNode("1, R, 6, HIN1, 8").ToString());
      // Input without spaces, with a lower-case, padded name comes back in normal form: one space
      // after each comma and the name upper-cased and trimmed.
      Assert.Equal("1, L, 100, X/.-1, 0", new SchematicNode("1,L,100, x/.-1 ,0").ToString());
      Assert.Equal("There is a problem in the side specification. Try again.",
                   Assert.Throws<SchematicException>(() => new SchematicNode("1, Q, 6, HIN1, 8")).Message);
    }

    /// <summary>
    /// Each row pairs a bad line with a Resources property name, taken by nameof. Part numbers 0
    /// and 101 fail while 100 passes above, so the accepted range is 1 to 100, and node 21 fails
    /// while 0 and 8 pass.
    /// </summary>
    [Theory]
    [InlineData("1, R, 6, HIN1", nameof(Resources.StringFormat))]
    [InlineData("1, R, X, HIN1, 8", nameof(Resources.StringFormat))]
    [InlineData("1, R, 6, HIN1, X", nameof(Resources.StringFormat))]
    [InlineData("1, R, 101, HIN1, 8", nameof(Resources.TooManyParts))]
    [InlineData("1, R, 0, HIN1, 8", nameof(Resources.TooManyParts))]
    [InlineData("1, R, 6, HIN1, 21", nameof(Resources.InvalidNode))]
    [InlineData("1, R, 6, , 8", nameof(Resources.NameTooShort))]
    [InlineData("1, R, 6, HIGHIN1, 8", nameof(Resources.NameTooLong))]
    [InlineData("1, R, 6, HI_1, 8", nameof(Resources.InvalidCharacter))]
    public void BadNodeLineFailsWithItsError(string Line, string ResourceName)
    {
      // The expected text is looked up by name at run time, so the test follows whatever the
      // resource holds.
      Fails(Resources.ResourceManager.GetString(ResourceName), () => new SchematicNode(Line));
    }

    [Fact]
    public void TerminalNameValidation()
    {
      // Upper-case letters, digits, '/', '.' and '-' are accepted up to six characters; unlike the
      // line parser, this check rejects lower case instead of upper-casing it.
      Assert.True(SchematicNode.ValidateTerminalName("A1/.-Z"));
      Assert.False(SchematicNode.ValidateTerminalName(""));
      Assert.False(SchematicNode.ValidateTerminalName("ABCDEFG"));
      Assert.False(SchematicNode.ValidateTerminalName("a1"));
    }

    [Fact]
    public void WindingGivesItsLines()
    {
      // The arguments are side, part number, high name, low name and the two node numbers; "h1"
      // comes back as H1 and the high line comes first.
      var swNew = new SchematicWinding(CoreSide.Left, 2, "h1", "X1", 3, 4);
      Assert.Equal(new[] { "1, L, 2, H1, 3", "1, L, 2, X1, 4" }, swNew.GetSchematicLines());
      // ToString wraps each line in braces and joins them with ", ".
      Assert.Equal("{1, L, 2, H1, 3}, {1, L, 2, X1, 4}", swNew.ToString());

      swNew.PartNumber = 5;
      swNew.CoreSide = CoreSide.Right;
      swNew.NodeNumbers = new byte[] { 7, 8 };
      swNew.HighTerminalName = "H2";
      swNew.LowTerminalName = "X2";
      Assert.Equal("1, R, 5, H2, 7", swNew.HighNodeString());
      Assert.Equal("1, R, 5, X2, 8", swNew.LowNodeString());

      // TerminalNames sets both names at once, in high then low order.
      swNew.TerminalNames = new[] { "A", "B" };
      Assert.Equal("{1, R, 5, A, 7}, {1, R, 5, B, 8}", swNew.ToString());
      Assert.Equal("{1, L, 3, A, 1}, {1, L, 3, B, 0}",
                   new SchematicWinding("1, L, 3, A, 1", "1, L, 3, B, 0").ToString());
    }

    [Fact]
    public void WindingRulesFail()
    {
      Fails(Resources.WindingCoreName, () => new SchematicWinding(CoreSide.Left, 1, "CORE1", "X1"));
      Fails(Resources.WindingScreenName, () => new SchematicWinding(CoreSide.Left, 1, "H1", "SCRN2"));
      // A plain Exception is thrown here, not a SchematicException, so Fails cannot be used for
      // this case.
      Fails(Resources.WindingCoreSideAgreement, () => new SchematicWinding("1, L, 1, A, 0", "1, R, 1, B, 0"));
      Assert.Equal("The node name and terminal name do not agree.",
                   Assert.Throws<Exception>(() => new SchematicWinding("1, L, 1, A, 0", "1, L, 2, B, 0")).Message);

      var swNew = new SchematicWinding(CoreSide.Left, 1, "H1", "X1");
      // Setting either name to the other one's value fails.
      Fails(Resources.WindingHighLowName, () => swNew.HighTerminalName = "X1");
      Fails(Resources.WindingHighLowName, () => swNew.LowTerminalName = "H1");
      Fails(Resources.WindingCoreName, () => swNew.LowTerminalName = "CORE2");
      Fails(Resources.WindingScreenName, () => swNew.HighTerminalName = "SCRN1");
      Fails(Resources.InvalidCharacter, () => swNew.TerminalNames = new[] { "A" });
      Fails(Resources.InvalidNode, () => swNew.NodeNumbers = new byte[] { 1 });
      // None of the failed setters above changed the winding, and node numbers not given to the
      // constructor read as 0.
      Assert.Equal("{1, L, 1, H1, 0}, {1, L, 1, X1, 0}", swNew.ToString());
    }

    [Fact]
    public void WindingTerminalNameValidation()
    {
      // Equal names, lower case, and core or screen names as either terminal all make this return
      // false.
      Assert.True(SchematicWinding.ValidateTerminalNames("H1", "X1"));
      Assert.False(SchematicWinding.ValidateTerminalNames("H1", "H1"));
      Assert.False(SchematicWinding.ValidateTerminalNames("H1", "x1"));
      Assert.False(SchematicWinding.ValidateTerminalNames("CORE2", "X1"));
      Assert.False(SchematicWinding.ValidateTerminalNames("H1", "SCRN1"));
    }

    [Fact]
    public void CoreAndScreenGiveTheirLineAndCheckNamesAndNodes()
    {
      // "core1" is accepted and the setter then replaces it with CORE2. A core takes exactly one
      // core name and one node number.
      var scCore = new SchematicCore(CoreSide.Left, 1, "core1", 0);
      scCore.TerminalNames = new[] { "CORE2" };
      scCore.NodeNumbers = new byte[] { 5 };
      Assert.Equal(new[] { "1, L, 1, CORE2, 5" }, scCore.GetSchematicLines());
      Fails(Resources.UnknownIssue, () => scCore.TerminalNames = new[] { "SCRN1" });
      Fails(Resources.UnknownIssue, () => scCore.TerminalNames = new[] { "CORE1", "CORE2" });
      Fails(Resources.InvalidNode, () => scCore.NodeNumbers = new byte[] { 1, 2 });

      // A screen takes exactly one screen name and one node; an empty node array fails just as two
      // nodes do.
      var ssScreen = new SchematicScreen(CoreSide.Right, 2, "SCRN1", 3);
      ssScreen.TerminalNames = new[] { "SCRN4" };
      Assert.Equal(new[] { "1, R, 2, SCRN4, 3" }, ssScreen.GetSchematicLines());
      Fails(Resources.UnknownIssue, () => ssScreen.TerminalNames = new[] { "CORE1" });
      Fails(Resources.InvalidNode, () => ssScreen.NodeNumbers = new byte[0]);
    }

    [Fact]
    public void ConnectionLineIsClassified()
    {
      // The line is classed by its terminal name alone: core names, screen names, and a winding
      // for anything else.
      Assert.True(SchematicPart.IsCoreConnection("1, L, 1, CORE2, 0"));
      Assert.False(SchematicPart.IsCoreConnection("1, L, 1, SCRN2, 0"));
      Assert.True(SchematicPart.IsScreenConnection("1, L, 1, SCRN4, 0"));
      Assert.False(SchematicPart.IsScreenConnection("1, L, 1, CORE1, 0"));
      Assert.True(SchematicPart.IsWindingConnection("1, L, 1, H1, 0"));
      Assert.False(SchematicPart.IsWindingConnection("1, L, 1, CORE1, 0"));
      Assert.False(SchematicPart.IsWindingConnection("1, L, 1, SCRN1, 0"));
    }
  }
}
