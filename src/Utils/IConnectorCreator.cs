using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to create Revit connectors.
    /// </summary>
    internal interface IConnectorCreator
    {
        /// <summary>
        /// Creates a Revit connector with the properties of the exported connector.
        /// </summary>
        /// <param name="bimConnector">The exported connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement Create(BIMConnector bimConnector);
    }
}
