using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides interface to work with view element.
    /// </summary>
    internal interface IRevitViewUtil
    {
        /// <summary>
        /// Gets view by the cutting direction.
        /// </summary>
        /// <param name="revitDirection">The normal of cutting plane.</param>
        /// <returns>The view that could see element.</returns>
        View GetDimensioningViewByCutDirection(XYZ revitDirection);

        /// <summary>
        /// Gets view by the normal of cutting plane.
        /// </summary>
        /// <param name="revitDirection">The normal of cutting plane.</param>
        /// <returns>The view that could see element.</returns>
        View GetDimensioningViewByNormalDirection(XYZ revitDirection);
        
        /// <summary>
        /// Hide the desired object that the user has selected.
        /// The elements which can never be hidden will not be hidden.
        /// </summary>
        /// <param name="elements">The elements to hide.</param>
        /// <param name="view">The view.</param>
        void HideElements(System.Collections.Generic.ICollection<ElementId> elements, View view);

        /// <summary>
        /// Hides reference lines in all 3D views of a document.
        /// </summary>
        void HideReferenceLinesIn3DViews();
    }
}
