/*
 * Carries one model parameter: numeric, text and boolean value slots, an expression with its
 * formula flag, units, an export flag and two dependent lists.
 */
using System;
using System.Collections.Generic;

namespace InventorToRFA
{
  /// <summary>
  /// Parameter type for exchanging model param data, converted via Xml Serializer.
  /// </summary>
  [Serializable]
  public class Parameter
  {
    public enum UnitsType
    {
      Unknown, Text, Boolean, Unitless, Length, Angle, Area, Volume, Density, Mass,
      Time, Temperature, Velocity, Force, Pressure, Power, Work, Current, ElectricalPotential, Frequency, Flow
    };

    public uint Id { get; set; }

    public string Name { get; set; }

    public double NumericalValue { get; set; }

    public string TextValue { get; set; }

    public bool BooleanValue { get; set; }

    public bool IsFormulaExpression { get; set; }

    public string Expression { get; set; }

    public UnitsType Units { get; set; }

    public bool NeedExportToRevit { get; set; }

    public IEnumerable<uint> Dependents => _dependents;

    public void AddDependentName(string nameOfDependent) => _namesOfDependents.Add(nameOfDependent);

    private List<uint> _dependents = new List<uint>();

    /// <summary>
    /// Only AddDependentName fills this list, and it is not kept when a Parameter is serialized;
    /// Dependents exposes the separate id list instead.
    /// </summary>
    [NonSerialized] private List<string> _namesOfDependents = new List<string>();
  }
}
