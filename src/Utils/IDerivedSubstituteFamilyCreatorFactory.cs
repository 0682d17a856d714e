namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides common interface to get the creators that build a derived substitute family.
    /// </summary>
    internal interface IDerivedSubstituteFamilyCreatorFactory
    {
        /// <summary>
        /// Gets the creator of the family parameters.
        /// </summary>
        /// <returns>The family parameter creator.</returns>
        IFamilyParameterCreator GetFamilyParameterCreator();

        /// <summary>
        /// Gets the creator of transforms.
        /// </summary>
        /// <returns>The matrix creator.</returns>
        IMatrixCreator GetMatrixCreator();

        /// <summary>
        /// Gets the creator of the geometry.
        /// </summary>
        /// <returns>The geometries creator.</returns>
        IDerivedSubstituteGeometriesCreator GetGeometriesCreator();

        /// <summary>
        /// Gets the creator of connectors.
        /// </summary>
        /// <returns>The connector creator.</returns>
        IConnectorCreator GetConnectorCreator();

        /// <summary>
        /// Gets the creator of connector links.
        /// </summary>
        /// <returns>The connector link creator.</returns>
        IConnectorLinkCreator GetConnectorLinkCreator();

        /// <summary>
        /// Gets the creator of the component description.
        /// </summary>
        /// <returns>The component description creator.</returns>
        IComponentDescriptionCreator GetComponentDescriptionCreator();
    }
}
