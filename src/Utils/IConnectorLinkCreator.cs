namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to link two Revit connectors.
    /// </summary>
    internal interface IConnectorLinkCreator
    {
        /// <summary>
        /// Links the connectors made for the two connectors of the exported link.
        /// </summary>
        /// <param name="bimConnectorLink">The exported connector link.</param>
        void Create(BIMConnectorLink bimConnectorLink);
    }
}
