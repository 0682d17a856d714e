/*
 * Imports a DWG file into a Revit document by creating a new DWGFileImporter on each call and
 * passing the path, document, transform and isRFA flag through unchanged.
 */
namespace InventorToRFA.Utils{
    class DerivedSubstituteGeometriesCreator : IDerivedSubstituteGeometriesCreator
    {
        private readonly IRevitObjectFactory _revitObjectFactory;

        public DerivedSubstituteGeometriesCreator(IRevitObjectFactory revitObjectFactory)
        {
            _revitObjectFactory = revitObjectFactory;
        }

        public void Create(string dwgFilePath, Autodesk.Revit.DB.Document revitDocument, Autodesk.Revit.DB.Transform transform, bool isRFA)
        {
            var dwgFileImporter = new DWGFileImporter(_revitObjectFactory);
            dwgFileImporter.ImportDWGFile(dwgFilePath, revitDocument, transform, isRFA);
        }
    }
}
