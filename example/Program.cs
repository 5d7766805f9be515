using System;
using SchematicDefinition;

namespace Example
{
  /// <summary>
  /// Builds a schematic with a core, a screen and two windings and prints the lines of each part.
  /// </summary>
  internal static class Program
  {
    private static void Main()
    {
      var schNew = new Schematic();
      schNew.AddCore(CoreSide.Left);
      schNew.AddScreen(CoreSide.Left, 3);
      schNew.AddWinding(CoreSide.Left, "H1", "H2");
      schNew.AddWinding(CoreSide.Right, "X1", "X2");

      foreach (var spPart in schNew.Parts)
        foreach (var sLine in spPart.GetSchematicLines())
          Console.WriteLine(sLine);
    }
  }
}
