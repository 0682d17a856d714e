/*
 * Declares the lookup of template file paths for family and project documents.
 */
namespace ATF.Revit.DataExchange
{
  public interface IRevitTemplateManager
  {
    string GetRevitFamilyTemplate(RevitFamilyTemplateType templateType);

    string GetRevitProjectTemplate();
  }
}
