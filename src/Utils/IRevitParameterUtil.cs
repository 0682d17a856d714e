using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    using Parameter = Autodesk.Revit.DB.Parameter;

    /// <summary>
    /// Provides interface to set and associate parameters.
    /// </summary>
    internal interface IRevitParameterUtil
    {
        /// <summary>
        /// Associates the family parameter with the element parameter.
        /// </summary>
        /// <param name="param">The parameter element to check the type of.</param>
        /// <param name="familyParam">The family parameter associated.</param>
        void AssociateElementParameterToFamilyParameter(Parameter param, FamilyParameter familyParam);

        /// <summary>
        /// Associates the family parameter with the element parameter.
        /// </summary>
        /// <param name="element">The element to retrieve the parameter from.</param>
        /// <param name="builtInParam">The BuiltInParameter which will be used to retrieve the parameter from the element.</param>
        /// <param name="familyParam">The family parameter associated.</param>
        /// <returns>The parameter element.</returns>
        Parameter AssociateElementParameterToFamilyParameter(Element element, BuiltInParameter builtInParam, FamilyParameter familyParam);

        /// <summary>
        /// This method will attempt to set the element's property to the value specified.
        /// </summary>
        /// <param name="param">The parameter element to check for storage type that determines the type of value required in SetValue.</param>
        /// <param name="value">Value that matches to its storage type can only be set.</param>
        /// <returns>True if the set operation succeeded; otherwise false.</returns>
        bool SetParameterValue(Parameter param, ElementId value);
    }
}
