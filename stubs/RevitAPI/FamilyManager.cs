// Stand-in for the Revit host's API (Autodesk.Revit.DB), which these machines lack: the family
// manager with its types and parameters, the values each type gives them, formulas and the
// element parameters associated with them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Imitates Revit's family manager: each parameter holds one value per family type, set against
    /// the current type that the latest NewType call chose, along with formulas, locks and the
    /// element parameters associated with it.
    /// </summary>
    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId
    }

    public class ForgeTypeId
    {
        internal ForgeTypeId(string typeId, StorageType storageType = StorageType.None)
        {
            TypeId = typeId;
            StorageType = storageType;
        }

        public string TypeId { get; }

        internal StorageType StorageType { get; }
    }

    public static class SpecTypeId
    {
        public static class String
        {
            public static readonly ForgeTypeId Text = new ForgeTypeId("Text", StorageType.String);
        }

        public static class Boolean
        {
            public static readonly ForgeTypeId YesNo = new ForgeTypeId("YesNo", StorageType.Integer);
        }

        public static class Int
        {
            public static readonly ForgeTypeId Integer = new ForgeTypeId("Integer", StorageType.Integer);
        }

        public static readonly ForgeTypeId Number = new ForgeTypeId("Number", StorageType.Double);
        public static readonly ForgeTypeId Length = new ForgeTypeId("Length", StorageType.Double);
        public static readonly ForgeTypeId Angle = new ForgeTypeId("Angle", StorageType.Double);
        public static readonly ForgeTypeId Area = new ForgeTypeId("Area", StorageType.Double);
        public static readonly ForgeTypeId Volume = new ForgeTypeId("Volume", StorageType.Double);
        public static readonly ForgeTypeId MassDensity = new ForgeTypeId("MassDensity", StorageType.Double);
        public static readonly ForgeTypeId Mass = new ForgeTypeId("Mass", StorageType.Double);
        public static readonly ForgeTypeId Period = new ForgeTypeId("Period", StorageType.Double);
        public static readonly ForgeTypeId HvacTemperature = new ForgeTypeId("HvacTemperature", StorageType.Double);
        public static readonly ForgeTypeId HvacVelocity = new ForgeTypeId("HvacVelocity", StorageType.Double);
        public static readonly ForgeTypeId Force = new ForgeTypeId("Force", StorageType.Double);
        public static readonly ForgeTypeId Stress = new ForgeTypeId("Stress", StorageType.Double);
        public static readonly ForgeTypeId HvacPower = new ForgeTypeId("HvacPower", StorageType.Double);
        public static readonly ForgeTypeId HvacEnergy = new ForgeTypeId("HvacEnergy", StorageType.Double);
        public static readonly ForgeTypeId Current = new ForgeTypeId("Current", StorageType.Double);
        public static readonly ForgeTypeId ElectricalPotential = new ForgeTypeId("ElectricalPotential", StorageType.Double);
        public static readonly ForgeTypeId ElectricalFrequency = new ForgeTypeId("ElectricalFrequency", StorageType.Double);
        public static readonly ForgeTypeId Currency = new ForgeTypeId("Currency", StorageType.Double);
    }

    public static class GroupTypeId
    {
        public static readonly ForgeTypeId Geometry = new ForgeTypeId("Geometry");
        public static readonly ForgeTypeId IdentityData = new ForgeTypeId("IdentityData");
        public static readonly ForgeTypeId Electrical = new ForgeTypeId("Electrical");
        public static readonly ForgeTypeId ElectricalLoads = new ForgeTypeId("ElectricalLoads");
        public static readonly ForgeTypeId Mechanical = new ForgeTypeId("Mechanical");
        public static readonly ForgeTypeId MechanicalAirflow = new ForgeTypeId("MechanicalAirflow");
        public static readonly ForgeTypeId Materials = new ForgeTypeId("Materials");
        public static readonly ForgeTypeId Plumbing = new ForgeTypeId("Plumbing");
        public static readonly ForgeTypeId AdskModelProperties = new ForgeTypeId("AdskModelProperties");
    }

    public class FamilyType
    {
        internal FamilyType(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class FamilyParameter
    {
        internal FamilyParameter(string name, ForgeTypeId group, ForgeTypeId spec, bool isInstance)
        {
            Name = name;
            Group = group;
            Spec = spec;
            IsInstance = isInstance;
        }

        internal string Name { get; }

        internal ForgeTypeId Group { get; }

        internal ForgeTypeId Spec { get; }

        internal BuiltInParameter? BuiltInParameter { get; set; }

        internal Dictionary<FamilyType, object> Values { get; } = new Dictionary<FamilyType, object>();

        internal List<Parameter> AssociatedParameters { get; } = new List<Parameter>();

        internal bool IsInstance { get; }

        public StorageType StorageType => Spec.StorageType;

        internal string Formula { get; set; }

        internal bool IsLocked { get; set; }

        internal string Describe()
        {
            return "family parameter: " + Name + ", group " + Group.TypeId + ", spec " + Spec.TypeId + (IsInstance ? ", instance" : ", type")
                + string.Concat(Values.Select(value => ", value " + value.Key.Name + " = " + Document.Format(value.Value)))
                + (Formula == null ? "" : ", formula " + Formula)
                + string.Concat(AssociatedParameters.Select(parameter => ", associated with element " + parameter.Element.Id.IntegerValue + " " + parameter.BuiltInParameter));
        }
    }

    public class FamilyManager
    {
        private static readonly string[] FormulaFunctions = { "sin", "cos", "tan", "asin", "acos", "atan", "sqrt", "exp", "ln", "log", "abs", "round", "roundup", "rounddown", "if", "and", "or", "not", "pi" };

        internal FamilyManager(IEnumerable<FamilyParameter> builtInParameters)
        {
            Parameters.AddRange(builtInParameters);
        }

        internal List<FamilyType> Types { get; } = new List<FamilyType>();

        internal List<FamilyParameter> Parameters { get; } = new List<FamilyParameter>();

        public FamilyType CurrentType { get; private set; }

        /// <summary>
        /// No check for a type name already in use, which Revit rejects with an exception.
        /// </summary>
        public FamilyType NewType(string typeName)
        {
            CurrentType = new FamilyType(typeName);
            Types.Add(CurrentType);
            return CurrentType;
        }

        public FamilyParameter AddParameter(string parameterName, ForgeTypeId groupTypeId, ForgeTypeId specTypeId, bool isInstance)
        {
            if (get_Parameter(parameterName) != null)
                throw new Exceptions.ArgumentException("A parameter with this name already exists: " + parameterName);
            var parameter = new FamilyParameter(parameterName, groupTypeId, specTypeId, isInstance);
            Parameters.Add(parameter);
            return parameter;
        }

        public FamilyParameter get_Parameter(string name)
        {
            return Parameters.FirstOrDefault(parameter => string.Equals(parameter.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public FamilyParameter get_Parameter(BuiltInParameter builtInParameter)
        {
            return Parameters.FirstOrDefault(parameter => parameter.BuiltInParameter == builtInParameter);
        }

        /// <summary>
        /// The Set overloads store any value without checking it against the parameter's storage
        /// type or against a formula that drives it, both of which Revit checks.
        /// </summary>
        public void Set(FamilyParameter familyParameter, string value)
        {
            SetValue(familyParameter, value);
        }

        public void Set(FamilyParameter familyParameter, int value)
        {
            SetValue(familyParameter, value);
        }

        public void Set(FamilyParameter familyParameter, double value)
        {
            SetValue(familyParameter, value);
        }

        public void Set(FamilyParameter familyParameter, ElementId value)
        {
            SetValue(familyParameter, value);
        }

        /// <summary>
        /// Only a leading number is checked and the string is kept as written; Revit parses the
        /// value and its unit.
        /// </summary>
        public void SetValueString(FamilyParameter familyParameter, string valueString)
        {
            SetValue(familyParameter, Parameter.CheckValueString(valueString));
        }

        /// <summary>
        /// Sets a formula; each name in it must be a parameter of the family or a function.
        /// </summary>
        public void SetFormula(FamilyParameter familyParameter, string formula)
        {
            foreach (Match name in Regex.Matches(formula ?? "", @"[A-Za-z_][A-Za-z0-9_]*"))
            {
                if (get_Parameter(name.Value) == null && !FormulaFunctions.Contains(name.Value.ToLowerInvariant()))
                    throw new Exceptions.ArgumentException("The formula names an unknown parameter: " + name.Value);
            }
            familyParameter.Formula = formula;
        }

        public void SetParameterLocked(FamilyParameter familyParameter, bool locked)
        {
            familyParameter.IsLocked = locked;
        }

        /// <summary>
        /// No check that the two parameters have compatible types, which Revit requires.
        /// </summary>
        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            Parameters.ForEach(parameter => parameter.AssociatedParameters.Remove(elementParameter));
            familyParameter?.AssociatedParameters.Add(elementParameter);
            elementParameter.AssociatedFamilyParameter = familyParameter;
        }

        private void SetValue(FamilyParameter familyParameter, object value)
        {
            if (CurrentType == null)
                throw new Exceptions.ApplicationException("The family has no current type.");
            familyParameter.Values[CurrentType] = value;
        }
    }
}
