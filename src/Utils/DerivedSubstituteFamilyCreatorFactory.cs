/*
 * Hands out the creators used to build the family. Each is a new instance wired to the element
 * manager, object factory and utilities given once at construction. Nothing is cached, so two
 * calls to the same getter return separate objects that share those dependencies.
 */
namespace InventorToRFA.Utils{
    class DerivedSubstituteFamilyCreatorFactory : IDerivedSubstituteFamilyCreatorFactory
    {
        private readonly IRevitElementManager _revitElementManager;
        private readonly IRevitObjectFactory _revitObjectFactory;
        private readonly RevitUtils _revitUtils;

        public DerivedSubstituteFamilyCreatorFactory(IRevitElementManager revitElementManager, IRevitObjectFactory revitObjectFactory,
            RevitUtils revitUtils)
        {
            _revitElementManager = revitElementManager;
            _revitObjectFactory = revitObjectFactory;
            _revitUtils = revitUtils;
        }


        public IDerivedSubstituteGeometriesCreator GetGeometriesCreator()
        {
            // Receives only the object factory; the element manager and utilities are not passed
            // on.
            return  new DerivedSubstituteGeometriesCreator(_revitObjectFactory);
        }

        public IXYZCreator GetXYZCreator()
        {
            return new XYZCreator(_revitObjectFactory);
        }

        public IMatrixCreator GetMatrixCreator()
        {
            return  new MatrixCreator(_revitObjectFactory);
        }

        public IConnectorCreator GetConnectorCreator()
        {
            // The connector creator gets its own absolute-location creator, which in turn gets a
            // fresh matrix creator from GetMatrixCreator.
            IConnectorLocationCreator absoluteCreator = new AbsoluteConnectorLocationCreator(_revitObjectFactory, GetMatrixCreator());
            return new ConnectorCreator(_revitObjectFactory, _revitElementManager, absoluteCreator, _revitUtils);
        }

        public IConnectorLinkCreator GetConnectorLinkCreator()
        {
            // Gets the same element manager as the connector creator, which is where it looks
            // connectors up by id.
            return new ConnectorLinkCreator(_revitObjectFactory, _revitElementManager);
        }

        public IComponentDescriptionCreator GetComponentDescriptionCreator()
        {
            return new ComponentDescriptionCreator(_revitObjectFactory);
        }


        public IFamilyParameterCreator GetFamilyParameterCreator()
        {
            return new FamilyParameterCreator(_revitObjectFactory, _revitElementManager);
        }
    }
}
