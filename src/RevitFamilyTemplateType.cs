/*
 * Chooses the family template asked of IRevitTemplateManager.GetRevitFamilyTemplate.
 */
namespace ATF.Revit.DataExchange
{
  public enum RevitFamilyTemplateType
  {
    GenericModel,
    GenericModelAdaptive
  }
}
