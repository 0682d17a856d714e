/*
 * Builds paths to Revit family and project template files from the application's family template
 * folder, the preferred language and the display unit. Each public method joins a unit word, a
 * name body and a three-letter language code into a file name, then combines that name with a
 * folder. The path is returned without the file being opened.
 */
using ATF.Revit.DataExchange;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System.IO;

namespace InventorToRFA
{
  public class RevitTemplateManager : IRevitTemplateManager
  {
    private const string FamilyTemplateFileNameExt = "rft";
    private const string ProjectTemplateFileNameExt = "rte";
    private readonly Application _application;
    private readonly LanguageType _preferredLanguage;
    private readonly DisplayUnit _invDisplayUnit;

    public RevitTemplateManager(Application application, LanguageType preferredLanguage, DisplayUnit invDisplayUnit)
    {
      _application = application;
      _preferredLanguage = preferredLanguage;
      _invDisplayUnit = invDisplayUnit;
    }

    public string GetRevitFamilyTemplate(RevitFamilyTemplateType templateType)
    {
      string strFamilyTemplateFileNameBody = GetFamilyTemplateNameBody(templateType);
      return RevitFamilyTemplatePath(_application, _preferredLanguage, _invDisplayUnit, strFamilyTemplateFileNameBody);
    }

    public string GetRevitProjectTemplate()
    {
      return RevitProjectTemplatePath(_application, _preferredLanguage, _invDisplayUnit, "Default");
    }

    private static string GetRevitLanguageCode(LanguageType languageType)
    {
      switch (languageType)
      {
        case LanguageType.Czech:
          return "CSY";
        case LanguageType.German:
          return "DEU";
        case LanguageType.English_USA:
          return "ENU";
        case LanguageType.Spanish:
          return "ESP";
        case LanguageType.French:
          return "FRA";
        case LanguageType.Italian:
          return "ITA";
        case LanguageType.Japanese:
          return "JPN";
        case LanguageType.Korean:
          return "KOR";
        case LanguageType.Polish:
          return "PLK";
        case LanguageType.Brazilian_Portuguese:
          return "PTB";
        case LanguageType.Russian:
          return "RUS";
        case LanguageType.Chinese_Simplified:
          return "CHS";
        case LanguageType.Chinese_Traditional:
          return "CHT";
        // Any language without a case falls back to the English code ENU.
        default:
          return "ENU";
      }
    }

    /// <summary>
    /// Imperial is chosen only for English_USA combined with DisplayUnit.IMPERIAL; every other
    /// language gets Metric, even with imperial display units.
    /// </summary>
    private static string GetDisplayUnitStringForFamilyTemplate(DisplayUnit invDisplayUnit, LanguageType languageType)
    {
      if (languageType != LanguageType.English_USA || DisplayUnit.IMPERIAL != invDisplayUnit)
        return "Metric";
      return "Imperial";
    }

    private static string GetDisplayUnitStringForProjectTemplate(DisplayUnit invDisplayUnit, LanguageType languageType)
    {
      if (languageType != LanguageType.English_USA || DisplayUnit.IMPERIAL != invDisplayUnit)
        return "M";
      return "I";
    }

    /// <summary>
    /// Every template type other than GenericModelAdaptive maps to the plain generic model body.
    /// </summary>
    private static string GetFamilyTemplateNameBody(RevitFamilyTemplateType invTemplateType)
    {
      if (RevitFamilyTemplateType.GenericModelAdaptive != invTemplateType)
        return "Generic_Model";
      return "Generic_Model_Adaptive";
    }

    private static string RevitFamilyTemplatePath(Application application, LanguageType preferredLanguage, DisplayUnit invDisplayUnit, string familyTemplateFileNameBody)
    {
      string displayUnitString = GetDisplayUnitStringForFamilyTemplate(invDisplayUnit, preferredLanguage);
      string languageCodeString = GetRevitLanguageCode(preferredLanguage);
      // English_USA with IMPERIAL and GenericModelAdaptive gives
      // Imperial_Generic_Model_Adaptive-ENU.rft, while French with the plain type gives
      // Metric_Generic_Model-FRA.rft.
      string familyTemplateFileName = displayUnitString + "_" + familyTemplateFileNameBody + "-" + languageCodeString + "." + FamilyTemplateFileNameExt;
      return Path.Combine(application.FamilyTemplatePath, familyTemplateFileName);
    }

    private static string RevitProjectTemplatePath(Application application, LanguageType preferredLanguage, DisplayUnit invDisplayUnit, string projectTemplateFileNameBody)
    {
      // Project templates are looked for in a Templates folder beside the family template folder,
      // so C:\T\Family gives C:\T\Templates. If the family path ends with a separator,
      // GetDirectoryName returns that folder itself; a root path gives null, which becomes a
      // relative Templates folder.
      var familyTemplateFolderPath = application.FamilyTemplatePath;
      string templatesPath = Path.GetDirectoryName(familyTemplateFolderPath);
      var baseFolderPath = Path.Combine(templatesPath==null?"": templatesPath, "Templates");

      string displayUnitString = GetDisplayUnitStringForProjectTemplate(invDisplayUnit, preferredLanguage);
      string languageCodeString = GetRevitLanguageCode(preferredLanguage);

      // The default body with English_USA and IMPERIAL gives Default_I_ENU.rte; every other
      // combination uses M.
      string projectTemplateFileName = projectTemplateFileNameBody + "_" + displayUnitString + "_" + languageCodeString + "." + ProjectTemplateFileNameExt;
      return Path.Combine(baseFolderPath, projectTemplateFileName);
    }

  }
}
