using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to create family parameters.
    /// </summary>
    internal interface IFamilyParameterCreator
    {
        /// <summary>
        /// Creates a family parameter with the value of the exported parameter.
        /// </summary>
        /// <param name="param">The exported parameter.</param>
        /// <param name="familyMgr">The family manager of the family document.</param>
        /// <returns>The new family parameter.</returns>
        FamilyParameter Create(Parameter param, FamilyManager familyMgr);
    }
}
