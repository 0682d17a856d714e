/*
 * Runs the RFA conversion end to end through Host and checks the text lines the output file holds:
 * template, units, category, family type, parameters with values and formulas, the imported
 * drawing, connectors and the preview view. Each test builds settings, either from the sample XML
 * or with Host.Family, runs CreateRFA into a fresh temporary folder and then searches the lines.
 * Host.Line requires exactly one line starting with a prefix, so a missing or duplicated parameter
 * line fails the test. The culture test changes the thread culture and restores it in finally.
 * Failing runs must throw and leave no output file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

using Xunit;

namespace InventorToRFA.Tests
{
  public class FamilyJobTests
  {
    [Fact]
    public void CreateRFA_writes_the_family_of_the_sample()
    {
      // A new folder per test keeps one test from reading another test's output.
      string folder = Host.NewFolder();
      string output = Path.Combine(folder, "part.rfa");

      // No drawing path is given, so Host uses sample/part.dwg, the file the ImportInstance line
      // below names.
      Host.CreateRFA(output, Path.Combine(Host.Sample, "family.xml"));

      string[] lines = File.ReadAllLines(output);
      // The template is the first line of the output, so it is checked by index rather than by
      // search.
      Assert.Equal("template: Metric_Generic_Model-ENU.rft", lines[0]);
      Assert.Contains("category: OST_MechanicalEquipment, OmniClass 23.75.10.14", lines);
      Assert.Contains("family type: Pump 100", lines);
      // Line() picks the one line for the parameter, and Contains then matches a substring of it,
      // so fields before or after the matched text don't affect the check.
      Assert.Contains("value Pump 100 = 0.5 ', formula Height * 2, associated with element", lines.Line("family parameter: Width,"));
      Assert.Contains("value Pump 100 = 1", lines.Line("family parameter: Has Drain,"));
      Assert.Contains("value Pump 100 = Acme Pumps", lines.Line("family parameter: Manufacturer,"));
      // Group, spec and the type flag are matched along with the value, so a change to any of
      // those fields fails the test.
      Assert.Contains("group Mechanical, spec Integer, type, value Pump 100 = 3", lines.Line("family parameter: Stages,"));
      Assert.Contains("value Pump 100 = 99.5", lines.Line("family parameter: List Price,"));
      // The basis x (0, 1, 0) and basis y (-1, 0, 0) describe a 90 degree turn about Z, with the
      // import moved to (1, 2, 0).
      Assert.Contains(lines, line => line.EndsWith("ImportInstance, file part.dwg, origin (1, 2, 0), basis x (0, 1, 0), basis y (-1, 0, 0), basis z (0, 0, 1)"));
      Assert.Contains(lines, line => line.EndsWith("domain DomainHvac, system SupplyAir, profile Rectangular, origin (0, 0, 0.5), direction (0, 0, 1), width direction (0, 1, 0)"));
      // The connector width has no fixed value and is tied to the family parameter Width.
      Assert.Contains("  parameter CONNECTOR_WIDTH = -, associated with family parameter Width", lines);
      // Flow is shown with the CFM symbol, which LibraryCallTests checks as the Revit symbol for
      // flow units.
      Assert.Contains("  parameter RBS_DUCT_FLOW_PARAM = 120 CFM", lines);
      // An exact count of five catches both dropped and duplicated connectors.
      Assert.Equal(5, lines.Count(line => line.Contains(": ConnectorElement, ")));
      // A PowerBalanced connector must also carry a link to another element.
      Assert.Contains(lines, line => line.Contains("system PowerBalanced") && line.Contains("linked to element"));
      // The preview view is written last: a 3D view named {3D} in Realistic style.
      Assert.StartsWith("preview view: ", lines.Last());
      Assert.EndsWith("View3D, \"{3D}\", Realistic", lines.Last());
    }

    [Theory]
    [InlineData("de-DE", "Comma")]
    [InlineData("en-US", "Dot")]
    public void The_decimal_symbol_follows_the_thread_culture(string culture, string symbol)
    {
      // The current culture is saved here so that finally can put it back even when an assertion
      // fails; otherwise German number formatting would carry into later tests on the same thread.
      CultureInfo before = CultureInfo.CurrentCulture;
      CultureInfo.CurrentCulture = new CultureInfo(culture);
      try
      {
        // One length parameter is enough to produce the units line.
        string[] lines = Host.Run(Host.Family(Host.Length(1, "Width", 0.5)));

        // The units line comes second, right after the template.
        Assert.Equal("units: Metric, decimal symbol " + symbol, lines[1]);
      }
      finally
      {
        CultureInfo.CurrentCulture = before;
      }
    }

    [Fact]
    public void Parameters_not_for_export_or_named_twice_are_skipped_and_the_rest_go_on()
    {
      Parameter hidden = Host.Length(2, "Hidden", 1);
      hidden.NeedExportToRevit = false;

      // "width" differs from "Width" only in case and is expected to be skipped as a repeat of
      // that name, while Depth, after both skipped entries, must still be made.
      string[] lines = Host.Run(Host.Family(Host.Length(1, "Width", 0.5), hidden, Host.Length(3, "width", 0.7), Host.Length(4, "Depth", 0.9)));

      Assert.Contains("value Type 1 = 0.5 '", lines.Line("family parameter: Width,"));
      Assert.DoesNotContain(lines, line => line.StartsWith("family parameter: Hidden,") || line.StartsWith("family parameter: width,"));
      Assert.Contains("value Type 1 = 0.9 '", lines.Line("family parameter: Depth,"));
    }

    [Fact]
    public void A_formula_may_name_a_later_parameter_and_one_on_a_parameter_never_made_is_skipped()
    {
      // Turned off for export, this parameter is never created, yet Depth's formula refers to it.
      Parameter hidden = Host.Length(3, "Hidden", 1, "Height * 3");
      hidden.NeedExportToRevit = false;

      // Width's formula names Height, which is listed after it, so formulas can only be applied
      // once all parameters exist.
      string[] lines = Host.Run(Host.Family(Host.Length(1, "Width", 0.5, "Height * 2"), Host.Length(2, "Height", 0.25), hidden, Host.Length(4, "Depth", 0.9, "Hidden + 1")));

      Assert.EndsWith("formula Height * 2", lines.Line("family parameter: Width,"));
      Assert.DoesNotContain(lines, line => line.StartsWith("family parameter: Hidden,"));
      // Depth itself is still created; only its formula, which names a parameter that doesn't
      // exist, is left out.
      Assert.DoesNotContain("formula", lines.Line("family parameter: Depth,"));
    }

    [Fact]
    public void A_link_to_a_connector_never_made_is_dropped()
    {
      // Two pipe connectors, 10 and 11: link 20 points at 99, which no connector has, and link 21
      // joins 11 to 10.
      var settings = Host.Family();
      settings.Data.Connectors.Add(Host.Pipe(10, 0));
      settings.Data.Connectors.Add(Host.Pipe(11, 1));
      settings.Data.ConnectorLinks.Add(new BIMConnectorLink { Id = 20, connectorId1 = 10, connectorId2 = 99 });
      settings.Data.ConnectorLinks.Add(new BIMConnectorLink { Id = 21, connectorId1 = 11, connectorId2 = 10 });

      string[] lines = Host.Run(settings);

      string[] connectors = lines.Where(line => line.Contains(": ConnectorElement, ")).ToArray();
      // Both connectors are still made even though one link is dropped.
      Assert.Equal(2, connectors.Length);
      Assert.DoesNotContain("linked", connectors[0]);
      // The second token of the first connector's line, split at spaces and colons, is taken as
      // its element id, and the second connector's line must end by linking to that id.
      Assert.EndsWith("linked to element " + connectors[0].Split(' ', ':')[1], connectors[1]);
    }

    [Fact]
    public void A_geometry_file_that_is_not_a_DWG_imports_nothing_and_the_family_is_still_saved()
    {
      // A .sat file with plain text content is passed as the geometry file.
      string other = Path.Combine(Host.NewFolder(), "part.sat");
      File.WriteAllText(other, "not a drawing");

      string[] lines = Host.Run(Host.Family(Host.Length(1, "Width", 0.5)), dwgFile: other);

      // The family type line shows that the family was written even though nothing was imported.
      Assert.Contains("family type: Type 1", lines);
      Assert.DoesNotContain(lines, line => line.Contains("ImportInstance"));
    }

    /// <summary>
    /// An unknown name with an OmniClass gives OST_GenericModel, an empty OmniClass leaves
    /// OST_GenericModel even for a known name, and a known name with an OmniClass gives that
    /// category.
    /// </summary>
    [Theory]
    [InlineData("Unknown Things", "23.10", "category: OST_GenericModel, OmniClass 23.10")]
    [InlineData("Doors", "", "category: OST_GenericModel, OmniClass ")]
    [InlineData("Doors", "23.30", "category: OST_Doors, OmniClass 23.30")]
    public void The_category_is_set_only_with_an_OmniClass_and_an_unknown_name_gives_Generic_Models(string category, string omniClass, string expected)
    {
      var settings = Host.Family();
      // ModelProperties is an empty collection, so only the category and OmniClass change between
      // cases.
      settings.Data.BimComponentDescription = new BIMComponentDescription
      {
        Orientation = new Matrix(), RevitCategory = category, OmniClass = omniClass, ModelProperties = new ModelPropertyCollection()
      };

      Assert.Contains(expected, Host.Run(settings));
    }

    [Fact]
    public void Model_properties_reuse_built_in_parameters_make_user_ones_and_leave_an_existing_one_alone()
    {
      var settings = Host.Family(Host.Length(1, "Width", 0.5));
      var properties = new ModelPropertyCollection();
      // "Model" in identity_data matches a built-in parameter, "Width" matches the family
      // parameter already made, and "Weight" has no group.
      properties.Add("model", ModelProperty.Create("identity_data", "Model", "P-100"));
      properties.Add("body_width", ModelProperty.Create("dimensions", "Width", 9.9));
      properties.Add("weight", ModelProperty.Create(null, "Weight", 12.5));
      settings.Data.BimComponentDescription = new BIMComponentDescription { Orientation = new Matrix(), ModelProperties = properties };

      string[] lines = Host.Run(settings);

      Assert.EndsWith("value Type 1 = P-100", lines.Line("family parameter: Model,"));
      // Width keeps its 0.5 from the family parameter; the property's 9.9 does not overwrite it.
      Assert.EndsWith("value Type 1 = 0.5 '", lines.Line("family parameter: Width,"));
      // A property with no group becomes a new type parameter in AdskModelProperties, and its
      // double value gives spec Number.
      Assert.Equal("family parameter: Weight, group AdskModelProperties, spec Number, type, value Type 1 = 12.5", lines.Line("family parameter: Weight,"));
    }

    [Theory]
    [InlineData("missing.rft", "part.dwg")]
    [InlineData(null, "missing.dwg")]
    public void A_run_that_fails_leaves_no_output(string template, string dwgFile)
    {
      string folder = Host.NewFolder();
      string output = Path.Combine(folder, "part.rfa");
      var settings = Host.Family(Host.Length(1, "Width", 0.5));
      // A null template keeps the default template, so in that case only the drawing file is
      // missing.
      settings.CustomFamilyTemplateFileName = template == null ? null : Path.Combine(folder, template);

      // ThrowsAny also accepts exception types derived from the Revit ApplicationException.
      var error = Assert.ThrowsAny<Autodesk.Revit.Exceptions.ApplicationException>(
        () => Host.CreateRFA(output, Host.WriteSettings(settings, folder), Path.Combine(Host.Sample, dwgFile)));

      // The message must name whichever file was missing.
      Assert.Contains(template ?? dwgFile, error.Message);
      // A failed run must not leave a partial family behind.
      Assert.False(File.Exists(output));
    }
  }
}
