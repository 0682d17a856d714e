/*
 * Changes parameters of the elements in a family document. Each change runs inside its own
 * RevitTransaction, which is committed at once. The overload that takes an element and a built-in
 * parameter looks the parameter up first. It then hands it to the parameter overload, so both
 * overloads share one transaction path.
 */
using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    using Parameter = Autodesk.Revit.DB.Parameter;

    /// <summary>
    /// Sets and associates the parameters of the elements in a family document.
    /// </summary>
    internal class RevitUtils : IRevitParameterUtil
    {
        private readonly Document _document;

        public RevitUtils(Document document)
        {
            _document = document;
        }

        public void AssociateElementParameterToFamilyParameter(Parameter param, FamilyParameter familyParam)
        {
            // Revit allows a parameter to be associated only inside an open transaction, so the
            // call sits between creating the RevitTransaction and Commit.
            using var revitTransaction = new RevitTransaction(_document, "Associate Parameter");
            _document.FamilyManager.AssociateElementParameterToFamilyParameter(param, familyParam);
            revitTransaction.Commit();
        }

        public Parameter AssociateElementParameterToFamilyParameter(Element element, BuiltInParameter builtInParam, FamilyParameter familyParam)
        {
            Parameter param = element.get_Parameter(builtInParam);
            AssociateElementParameterToFamilyParameter(param, familyParam);
            return param;
        }

        public bool SetParameterValue(Parameter param, ElementId value)
        {
            using var revitTransaction = new RevitTransaction(_document, "Set Parameter");
            // Set returns false when the value is not accepted. The transaction is committed
            // either way, and the flag goes back to the caller.
            bool isSet = param.Set(value);
            revitTransaction.Commit();
            return isSet;
        }
    }
}
