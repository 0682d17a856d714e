using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to apply a component description to a family.
    /// </summary>
    internal interface IComponentDescriptionCreator
    {
        /// <summary>
        /// Sets the category and model properties of the component description.
        /// </summary>
        /// <param name="bimComponentDescription">The exported component description.</param>
        /// <param name="familyMgr">The family manager of the family document.</param>
        void Create(BIMComponentDescription bimComponentDescription, FamilyManager familyMgr);
    }
}
