/*
 * Turns source parameters into Revit family parameters and sets their values and formulas. Create
 * maps the source units to a Revit spec with GetRevitParameterType and creates the parameter in
 * the Geometry group. It registers the parameter with the element manager under the source Id,
 * then writes the value through the FamilyManager. SetParameterFormula finds a family parameter
 * again by name, so it only has an effect once a parameter of that name exists. A failed creation
 * becomes a FamilyParameterCreatorException, while failures setting values or formulas are
 * swallowed.
 */
using System;
using System.Globalization;
using Autodesk.Revit.DB;
using static InventorToRFA.Utils.RevitUnitsUtils;

namespace InventorToRFA.Utils
{
    class FamilyParameterCreator : IFamilyParameterCreator
    {
        private readonly IRevitObjectFactory _revitObjectFactory;
        private readonly IRevitElementManager _revitElementManager;

        public FamilyParameterCreator(IRevitObjectFactory revitObjectFactory, IRevitElementManager revitElementManager)
        {
            _revitObjectFactory = revitObjectFactory;
            _revitElementManager = revitElementManager;
        }

        public FamilyParameter Create(Parameter param, FamilyManager familyMgr)
        {
            ForgeTypeId rtype = GetRevitParameterType(param.Units);
            FamilyParameter family_param;

            try
            {
                // Registration follows creation inside the same try, so a parameter that failed to
                // be created is never registered.
                family_param = _revitObjectFactory.NewFamilyParameter(param.Name, GroupTypeId.Geometry, rtype, false);
                _revitElementManager.RegisterFamilyParameter(param.Id, family_param);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new FamilyParameterCreatorException("FamilyParameterCreator.Create", e, ErrorDefinitions.ErrorCode.WarningCreatorParamTypeNotSupported);
            }

            try
            {
                switch (param.Units)
                {
                    case Parameter.UnitsType.Text:
                        familyMgr.Set(family_param, param.TextValue);
                        break;
                    case Parameter.UnitsType.Boolean:
                        // Yes/No parameters take an integer, so true is stored as 1 and false as
                        // 0.
                        familyMgr.Set(family_param, param.BooleanValue ? 1 : 0);
                        break;
                    default:
                        // Numbers are formatted with the invariant culture so the decimal
                        // separator is always a period. For example, 2.5 with Length units becomes
                        // "2.5 " followed by the symbol from RevitSymbolForRevitStandardUnits, and
                        // SetValueString parses that string in those units.
                        string str_val = param.NumericalValue.ToString(CultureInfo.InvariantCulture) + " " + RevitSymbolForRevitStandardUnits(param.Units);
                        familyMgr.SetValueString(family_param, str_val);
                        break;
                }
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException)
            {
                // continue with the process of conversion; because it's fine to miss some parameters
            }

            // Returned even if setting its value failed, so the caller still gets a registered
            // parameter, holding whatever value it had on creation.
            return family_param;
        }

        /// <summary>
        /// Does nothing for parameters without a formula expression or when no family parameter of
        /// that name is found; a rejected expression leaves the parameter without a formula.
        /// </summary>
        public static void SetParameterFormula(FamilyManager familyMgr, Parameter param)
        {
            if (param.IsFormulaExpression)
            {
                // work around not having an accessor to get family parameter by ID
                FamilyParameter familyParam = familyMgr.get_Parameter(param.Name);
                if (familyParam == null)
                {
                    return;
                }
                try
                {
                    familyMgr.SetFormula(familyParam, param.Expression);
                }
                catch (Autodesk.Revit.Exceptions.ApplicationException)
                {
                    // continue with the process of conversion; because it's fine to lose some formulas
                }
            }
        }

        /// <summary>
        /// Unitless and any units with no case here fall back to the plain Number spec. Several
        /// units map to discipline-specific specs: Temperature, Velocity, Power and Work map to
        /// HVAC specs, and Pressure maps to Stress.
        /// </summary>
        public static ForgeTypeId GetRevitParameterType(Parameter.UnitsType eUnitsType)
        {
            switch (eUnitsType)
            {
                case Parameter.UnitsType.Text:
                    return SpecTypeId.String.Text;
                case Parameter.UnitsType.Boolean:
                    return SpecTypeId.Boolean.YesNo;
                case Parameter.UnitsType.Unitless:
                    return SpecTypeId.Number;
                case Parameter.UnitsType.Length:
                    return SpecTypeId.Length;
                case Parameter.UnitsType.Angle:
                    return SpecTypeId.Angle;
                case Parameter.UnitsType.Area:
                    return SpecTypeId.Area;
                case Parameter.UnitsType.Volume:
                    return SpecTypeId.Volume;
                case Parameter.UnitsType.Density:
                    return SpecTypeId.MassDensity;
                case Parameter.UnitsType.Mass:
                    return SpecTypeId.Mass;
                case Parameter.UnitsType.Time:
                    return SpecTypeId.Period;
                case Parameter.UnitsType.Temperature:
                    return SpecTypeId.HvacTemperature;
                case Parameter.UnitsType.Velocity:
                    return SpecTypeId.HvacVelocity;
                case Parameter.UnitsType.Force:
                    return SpecTypeId.Force;
                case Parameter.UnitsType.Pressure:
                    return SpecTypeId.Stress;
                case Parameter.UnitsType.Power:
                    return SpecTypeId.HvacPower;
                case Parameter.UnitsType.Work:
                    return SpecTypeId.HvacEnergy;
                case Parameter.UnitsType.Current:
                    return SpecTypeId.Current;
                case Parameter.UnitsType.ElectricalPotential:
                    return SpecTypeId.ElectricalPotential;
                case Parameter.UnitsType.Frequency:
                    return SpecTypeId.ElectricalFrequency;
                default:
                    return SpecTypeId.Number;
            }
        }
    }
}
