using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides interface to work with reference planes.
    /// </summary>
    internal interface IRevitReferencePlaneUtil
    {
        /// <summary>
        /// Create or find existing reference planes in the document.
        /// </summary>
        /// <param name="normal">The direction in which a plane will be.</param>
        /// <returns>The new reference plane instance.</returns>
        ReferencePlane GetOriginReferencePlane(XYZ normal);
    }
}
