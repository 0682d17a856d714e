/*
 * Applies a component description to a family document. The description's category name is mapped
 * to a built-in category, which is set together with the OmniClass value when that value is
 * present. Then each model property is written as a family parameter value. Each property reuses a
 * matching built-in parameter, is skipped when a user parameter of that name already exists, or
 * otherwise gets a new parameter whose data type follows the property's runtime type. Every
 * property runs in its own transaction, and any failure drops only that property.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using BuiltInCategory = Autodesk.Revit.DB.BuiltInCategory;

namespace InventorToRFA.Utils
{
    internal class ComponentDescriptionCreator : IComponentDescriptionCreator
    {
        private readonly IRevitObjectFactory _revitObjectFactory;

        /// <summary>
        /// Map between parameter name and value in BuiltInParameter
        /// </summary>
        private readonly Dictionary<string, BuiltInParameter> _propertyNameToBuiltInParameterMap;

        /// <summary>
        ///  Map between Category name define in UI and enum value of BuiltInCategory
        /// </summary>
        private readonly Dictionary<string, Autodesk.Revit.DB.BuiltInCategory> _categoryNameToBuiltInCategory
            = new Dictionary<string, Autodesk.Revit.DB.BuiltInCategory>()
                  {
                {"Air Terminals", BuiltInCategory.OST_DuctTerminal},
                {"Casework", BuiltInCategory.OST_Casework},
                {"Communication Devices", BuiltInCategory.OST_CommunicationDevices},
                {"Data Devices", BuiltInCategory.OST_DataDevices},
                {"Doors", BuiltInCategory.OST_Doors},
                {"Duct Accessories", BuiltInCategory.OST_DuctAccessory},
                {"Electrical Equipment", BuiltInCategory.OST_ElectricalEquipment},
                {"Electrical Fixtures", BuiltInCategory.OST_ElectricalFixtures},
                {"Fire Alarm Devices", BuiltInCategory.OST_FireAlarmDevices},
                {"Furniture", BuiltInCategory.OST_Furniture},
                {"Furniture Systems", BuiltInCategory.OST_FurnitureSystems},
                {"Generic Models", BuiltInCategory.OST_GenericModel},
                {"Lighting Devices", BuiltInCategory.OST_LightingDevices},
                {"Lighting Fixtures", BuiltInCategory.OST_LightingFixtures},
                {"Mechanical Equipment", BuiltInCategory.OST_MechanicalEquipment},
                {"Nurse Call Devices", BuiltInCategory.OST_NurseCallDevices},
                {"Pipe Accessories", BuiltInCategory.OST_PipeAccessory},
                {"Pipe Fittings", BuiltInCategory.OST_PipeFitting},
                {"Planting", BuiltInCategory.OST_Planting},
                {"Plumbing Fixtures", BuiltInCategory.OST_PlumbingFixtures},
                {"Railings", BuiltInCategory.OST_StairsRailing},
                {"Specialty Equipment", BuiltInCategory.OST_SpecialityEquipment},
                {"Security Devices", BuiltInCategory.OST_SecurityDevices},
                {"Site", BuiltInCategory.OST_Site},
                {"Structural Columns", BuiltInCategory.OST_StructuralColumns},
                {"Structural Connections", BuiltInCategory.OST_StructuralConnections},
                {"Structural Foundations", BuiltInCategory.OST_StructuralFoundation},
                {"Structural Framing", BuiltInCategory.OST_StructuralFraming},
                {"Structural Stiffeners", BuiltInCategory.OST_StructuralStiffener},
                {"Telephone Devices", BuiltInCategory.OST_TelephoneDevices},
                {"Windows", BuiltInCategory.OST_Windows}
            };

        public ComponentDescriptionCreator(IRevitObjectFactory revitObjectFactory)
        {
            _revitObjectFactory = revitObjectFactory;
            _propertyNameToBuiltInParameterMap = RevitAPIWrapper.GetPropertyNameToBuiltInParameterMap();
        }

        public void Create(BIMComponentDescription bimComponentDescription, FamilyManager familyMgr)
        {
            // The category is changed only when an OmniClass value exists; without one, the
            // template's category is left as it is.
            if (!string.IsNullOrEmpty(bimComponentDescription.OmniClass))
            {
                try
                {
                    BuiltInCategory builtInCategory = BuiltInCategory.OST_GenericModel;
                    if (!string.IsNullOrWhiteSpace(bimComponentDescription.RevitCategory))
                    {
                        // TryGetValue sets the out value to the enum's default on a miss, so
                        // Generic Model has to be assigned again.
                        if (!_categoryNameToBuiltInCategory.TryGetValue(bimComponentDescription.RevitCategory, out builtInCategory))
                            builtInCategory = BuiltInCategory.OST_GenericModel;
                    }

                    // Transaction failures and Revit application errors while setting the category
                    // are swallowed, and the model properties are still written.
                    _revitObjectFactory.SetFamilyCategory(builtInCategory, bimComponentDescription.OmniClass);
                }
                catch (TransactionFailException)
                {
                }
                catch (Autodesk.Revit.Exceptions.ApplicationException)
                {
                }
            }
            
            //Make user parameters for whatever was found in the omniclass document
            var modelProperties = bimComponentDescription.ModelProperties;

            foreach (var modelPropertyWithName in modelProperties)
            {
                try
                {
                    // Convert Inventor iProperty group to Revit parameter group.
                    ForgeTypeId revitGroup = BIMGroupToRevitParameterGroup(modelPropertyWithName.ModelProperty.GroupName);

                    //we need to make a builtin or userover nondupe thing via factory
                    string propertyName = modelPropertyWithName.ModelProperty.Name;
                    // Two different names are used: the wrapper's Name is looked up in the
                    // built-in map, while the inner property's Name is used for user parameters.
                    string propertyNameInBuiltInMap = modelPropertyWithName.Name;
                    bool foundInMap = _propertyNameToBuiltInParameterMap.TryGetValue(propertyNameInBuiltInMap, out BuiltInParameter builtInParameter);
                    FamilyParameter familyParameter = null;
                    if (foundInMap) // search for existing built-in parameter    
                    {
                        familyParameter = familyMgr.get_Parameter(builtInParameter);
                    }

                    // A built-in match is always written. A user parameter that already exists
                    // with the property's name is skipped and keeps its value; only when neither
                    // exists is a new parameter created below.
                    if (familyParameter == null) // search for existing user-defined parameter    
                    {
                        familyParameter = familyMgr.get_Parameter(propertyName);
                        //Writing parameter names that are special values like "Draw Flow Direction" will result in:     
                        //Autodesk.Revit.Exceptions.ArgumentException: Definition can not be the shared parameter with builtInParameterGroup: Autodesk.Revit.DB.BuiltInParameterGroup.PG_ELECTRICAL
                        //Don't writes the value of these parameters to the detail items: we final write the parameter only if it is not found.
                        if (familyParameter != null)
                            continue;
                    }

                    // Each property commits on its own, so an exception in one property leaves
                    // this transaction uncommitted without affecting earlier properties.
                    using (RevitTransaction trans = new RevitTransaction(_revitObjectFactory.Document,
                                                                         "Create model properties parameter"))
                    {
                        var mp = modelPropertyWithName.ModelProperty;

                        // The case is chosen by the runtime type of the property, and that type
                        // also fixes the data type of any new parameter; unknown types only commit
                        // an empty transaction.
                        switch (mp)
                        {
                            case ModelPropertyBool b:
                                //can we reuse this parameter? in this case we will skip the creation.
                                if (familyParameter == null)
                                    familyParameter =
                                        _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               SpecTypeId.Boolean.YesNo,
                                                                               false);

                                // A Yes/No parameter stores an integer, so true is written as 1
                                // and false as 0.
                                familyMgr.Set(familyParameter, b.Value ? 1 : 0);
                                break;
                            case ModelPropertyString str:
                                if (familyParameter == null)
                                    familyParameter = _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               SpecTypeId.String.Text,
                                                                               false);
                                
                                familyMgr.Set(familyParameter, str.Value);
                                break;
                            case ModelPropertyInt i:
                                if (familyParameter == null)
                                    familyParameter = _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               SpecTypeId.Int.Integer,
                                                                               false);

                                // A matched built-in parameter may store something other than a
                                // number, so the integer is written only to Integer storage, or as
                                // a double to Double storage, and is skipped otherwise.
                                if (familyParameter.StorageType == StorageType.Integer)
                                {
                                    familyMgr.Set(familyParameter, i.Value);
                                }
                                else if (familyParameter.StorageType == StorageType.Double)
                                {
                                    familyMgr.Set(familyParameter, (double)i.Value);
                                }
                                
                                break;
                            case ModelPropertyDecimal d:
                                if (familyParameter == null)
                                    familyParameter = _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               SpecTypeId.Currency,
                                                                               false);
                                
                                // The value goes in as display text, parsed with the document's
                                // unit settings, rather than as a raw number.
                                familyMgr.SetValueString(familyParameter, d.Value.ToString());
                                break;
                            case ModelPropertyDateTime dt:
                                if (familyParameter == null)
                                    familyParameter = _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               SpecTypeId.String.Text,
                                                                               false);

                                // The "d" format writes the current culture's short date pattern
                                // into a text parameter.
                                familyMgr.Set(familyParameter, dt.Value.ToString("d"));

                                break;
                            case ModelPropertyDouble dbl:
                                if (familyParameter == null)
                                    familyParameter = _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               SpecTypeId.Number,
                                                                               false);
                                
                                familyMgr.Set(familyParameter, dbl.Value);
                                break;
                            case ModelPropertyParameter p:
                                var param = p.Value;
                                if (familyParameter == null)
                                {
                                    ForgeTypeId parameterType = FamilyParameterCreator.GetRevitParameterType(param.Units);
                                    familyParameter = _revitObjectFactory.NewFamilyParameter(propertyName,
                                                                               revitGroup,
                                                                               parameterType,
                                                                               false);
                                }
                                // Text parameters receive the expression as it is. Any other
                                // storage has the expression parsed as a value string with units,
                                // so the parse must match the parameter's unit type.
                                if (familyParameter.StorageType == StorageType.String) // Only set string value 
                                {
                                    familyMgr.Set(familyParameter, param.Expression);
                                }
                                else
                                {
                                    familyMgr.SetValueString(familyParameter, param.Expression);
                                }
                            
                                break;
                            default:
                            break;
                        } // end of switch (mp)

                        trans.Commit();
                    }
                }
                catch
                {
                } //end of for each property
            }
        }

        /// <summary>
        /// Returns the parameter group for a property's group name. Both "construction_type" and
        /// "identity_data" map to Identity Data, and any name not listed, including null, goes to
        /// the model properties group.
        /// </summary>
        private static ForgeTypeId BIMGroupToRevitParameterGroup(string bimGroupName)
        {
            switch (bimGroupName)
            {
                case "construction_type":
                    return GroupTypeId.IdentityData;
                case "dimensions":
                    return GroupTypeId.Geometry;
                case "electrical":
                    return GroupTypeId.Electrical;
                case "electrical_loads":
                    return GroupTypeId.ElectricalLoads;
                case "identity_data":
                    return GroupTypeId.IdentityData;
                case "mechanical":
                    return GroupTypeId.Mechanical;
                case "mechanical_airflow":
                    return GroupTypeId.MechanicalAirflow;
                case "materials_and_finishes":
                    return GroupTypeId.Materials;
                case "plumbing":
                    return GroupTypeId.Plumbing;
                default:
                    return GroupTypeId.AdskModelProperties;
            }
        }
    }
}
