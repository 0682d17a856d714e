using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to register and find the Revit elements made for the exported items.
    /// </summary>
    internal interface IRevitElementManager
    {
        /// <summary>
        /// Finds the family parameter made for an exported parameter.
        /// </summary>
        /// <param name="id">The id of the exported parameter.</param>
        /// <returns>The family parameter, or null if none was registered.</returns>
        FamilyParameter FindFamilyParameter(uint id);

        /// <summary>
        /// Registers the family parameter made for an exported parameter.
        /// </summary>
        /// <param name="id">The id of the exported parameter.</param>
        /// <param name="familyParameter">The family parameter.</param>
        void RegisterFamilyParameter(uint id, FamilyParameter familyParameter);

        /// <summary>
        /// Finds the connector element made for an exported connector.
        /// </summary>
        /// <param name="id">The id of the exported connector.</param>
        /// <returns>The connector element, or null if none was registered.</returns>
        ConnectorElement FindConnectorElement(uint id);

        /// <summary>
        /// Registers the connector element made for an exported connector.
        /// </summary>
        /// <param name="id">The id of the exported connector.</param>
        /// <param name="connectorElement">The connector element.</param>
        void RegisterConnectorElement(uint id, ConnectorElement connectorElement);
    }
}
