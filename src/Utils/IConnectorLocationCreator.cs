using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to create a Revit connector at the location of an exported connector.
    /// </summary>
    internal interface IConnectorLocationCreator
    {
        /// <summary>
        /// Creates a Revit connector of the exported connector's kind at its location.
        /// </summary>
        /// <param name="bimConnector">The exported connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement Create(BIMConnector bimConnector);
    }
}
