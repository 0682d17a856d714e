/*
 * Checks how RevitTemplateManager builds template paths from the language and unit system: family
 * templates are taken from the application's family template folder, and project templates from a
 * Templates folder beside it.
 */
using System.IO;

using ATF.Revit.DataExchange;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

using Xunit;

namespace InventorToRFA.Tests
{
  public class TemplateManagerTests
  {
    [Theory]
    [InlineData(LanguageType.English_USA, DisplayUnit.IMPERIAL, "Imperial_Generic_Model-ENU.rft", "Default_I_ENU.rte")]
    [InlineData(LanguageType.English_USA, DisplayUnit.METRIC, "Metric_Generic_Model-ENU.rft", "Default_M_ENU.rte")]
    [InlineData(LanguageType.German, DisplayUnit.IMPERIAL, "Metric_Generic_Model-DEU.rft", "Default_M_DEU.rte")]
    public void Template_paths_follow_the_language_and_unit_system(LanguageType language, DisplayUnit unit, string familyTemplate, string projectTemplate)
    {
      string root = Path.Combine(Path.GetTempPath(), "Revit");
      var manager = new RevitTemplateManager(new Application(language, Path.Combine(root, "Family Templates")), language, unit);

      Assert.Equal(Path.Combine(root, "Family Templates", familyTemplate), manager.GetRevitFamilyTemplate(RevitFamilyTemplateType.GenericModel));
      // The project template comes from "Templates", a sibling of "Family Templates" under the
      // same root.
      Assert.Equal(Path.Combine(root, "Templates", projectTemplate), manager.GetRevitProjectTemplate());
    }

    [Fact]
    public void The_adaptive_generic_model_has_its_own_template()
    {
      // A relative family template folder is used as given, so the expected path is relative as
      // well.
      var manager = new RevitTemplateManager(new Application(LanguageType.English_USA, "Family Templates"), LanguageType.English_USA, DisplayUnit.METRIC);

      Assert.Equal(Path.Combine("Family Templates", "Metric_Generic_Model_Adaptive-ENU.rft"), manager.GetRevitFamilyTemplate(RevitFamilyTemplateType.GenericModelAdaptive));
    }
  }
}
