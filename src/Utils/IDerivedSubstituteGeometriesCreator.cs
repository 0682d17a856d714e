using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to create the geometry of a derived substitute.
    /// </summary>
    internal interface IDerivedSubstituteGeometriesCreator
    {
        /// <summary>
        /// Imports the geometry file into the document under the transform.
        /// </summary>
        /// <param name="dwgFilePath">The DWG file to import.</param>
        /// <param name="revitDocument">The document to import into.</param>
        /// <param name="transform">The transform to place the geometry with.</param>
        /// <param name="isRFA">True for a family document, false for a project.</param>
        void Create(string dwgFilePath, Document revitDocument, Transform transform, bool isRFA);
    }
}
