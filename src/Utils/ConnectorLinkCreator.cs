/*
 * Links two connector elements that were created earlier, looking them up by their ids. The link
 * is set inside a single Revit transaction. A missing connector raises
 * ConnectorLinkConnectorMissingCreatorException before any transaction starts.
 * TransactionFailException and Revit ApplicationException raised while linking are wrapped in
 * ConnectorLinkCreatorException.
 */
namespace InventorToRFA.Utils{
    internal class ConnectorLinkCreator : IConnectorLinkCreator
    {
        private readonly IRevitObjectFactory _revitObjectFactory;
        private readonly IRevitElementManager _revitElementManager;

        public ConnectorLinkCreator(IRevitObjectFactory revitObjectFactory, IRevitElementManager revitElementManager)
        {
            _revitObjectFactory = revitObjectFactory;
            _revitElementManager = revitElementManager;
        }

        public void Create(BIMConnectorLink bimConnectorLink)
        {
            var connector1 = _revitElementManager.FindConnectorElement(bimConnectorLink.connectorId1);
            var connector2 = _revitElementManager.FindConnectorElement(bimConnectorLink.connectorId2);

            // Both lookups must succeed, and the check runs before the transaction, so nothing is
            // opened for a link that cannot be made.
            if (connector1 == null || connector2 == null)
            {
                throw new ConnectorLinkConnectorMissingCreatorException("One connector failed to create such that connector link loses.",
                    ErrorDefinitions.ErrorCode.ErrorCreateConnectorLinkConnectorFail);
            }

            try
            {
                CreateConnectorLink(connector1, connector2);
            }
            catch (TransactionFailException e)
            {
                throw new ConnectorLinkCreatorException("Creating connector link failed.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnectorLink);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorLinkCreatorException("Creating connector link failed.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnectorLink);
            }
        }

        private void CreateConnectorLink(Autodesk.Revit.DB.ConnectorElement revitConnector1, Autodesk.Revit.DB.ConnectorElement revitConnector2)
        {
            using (var transaction = new RevitTransaction(_revitObjectFactory.Document, "Create Connector Link"))
            {
                // The link is set from one side only: the first connector is pointed at the
                // second.
                revitConnector1.SetLinkedConnectorElement(revitConnector2);
                // Commit is the last step inside the using block, so an exception from
                // SetLinkedConnectorElement skips it.
                transaction.Commit();
            }
        }
    }
}
