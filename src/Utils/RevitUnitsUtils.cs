/*
 * Maps each Parameter.UnitsType to a pair of unit symbols, InvSymbol and RevitSymbol, and offers
 * one lookup for each. Both lookups read the same static table. A units type missing from the
 * table yields the struct's default, so the lookup returns null instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace InventorToRFA.Utils
{
    public static class RevitUnitsUtils
    {
        /// <summary>
        /// Unknown and Unitless map to the same pair, and Unknown, Unitless and Time have an empty
        /// RevitSymbol, so callers cannot tell those cases apart by the Revit symbol.
        /// </summary>
        private static readonly Dictionary<Parameter.UnitsType, RevitStandardUnitsInfo> MapUnitsTypeToRevitUnits = new Dictionary<Parameter.UnitsType, RevitStandardUnitsInfo>
        {
            {Parameter.UnitsType.Unknown, new RevitStandardUnitsInfo("ul", String.Empty)},
            {Parameter.UnitsType.Length, new RevitStandardUnitsInfo("ft", "'")},
            {Parameter.UnitsType.Angle, new RevitStandardUnitsInfo("rad", "rad")},
            {Parameter.UnitsType.Unitless, new RevitStandardUnitsInfo("ul", String.Empty)},
            {Parameter.UnitsType.Area, new RevitStandardUnitsInfo("ft^2", "SF")},
            {Parameter.UnitsType.Volume, new RevitStandardUnitsInfo("ft^3", "CF")},
            {Parameter.UnitsType.Density, new RevitStandardUnitsInfo("lbmass/ft^3", @"lbm/ft³")},
            {Parameter.UnitsType.Mass, new RevitStandardUnitsInfo("lbmass", "lbm")},
            {Parameter.UnitsType.Time, new RevitStandardUnitsInfo("s", String.Empty)},
            {Parameter.UnitsType.Temperature, new RevitStandardUnitsInfo("K", "K")},
            {Parameter.UnitsType.Velocity, new RevitStandardUnitsInfo("ft/s", "ft/s")},
            {Parameter.UnitsType.Force, new RevitStandardUnitsInfo("klbforce", "kip")},
            {Parameter.UnitsType.Pressure, new RevitStandardUnitsInfo("psi", "psi")},
            {Parameter.UnitsType.Power, new RevitStandardUnitsInfo("btu/hr", @"btu/h")},
            {Parameter.UnitsType.Work, new RevitStandardUnitsInfo("btu", "btu")},
            {Parameter.UnitsType.Current, new RevitStandardUnitsInfo("A", "A")},
            {Parameter.UnitsType.ElectricalPotential, new RevitStandardUnitsInfo("V", "V")},
            {Parameter.UnitsType.Frequency, new RevitStandardUnitsInfo("Hz", "Hz")},
            {Parameter.UnitsType.Flow, new RevitStandardUnitsInfo("ft^3/min", "CFM")}
        };

        /// <summary>
        /// Immutable symbol pair stored per units type; its default value, returned for unmapped
        /// types, has both fields null.
        /// </summary>
        private struct RevitStandardUnitsInfo
        {
            public readonly string InvSymbol;
            public readonly string RevitSymbol;

            public RevitStandardUnitsInfo(string invSymbol, string revitSymbol)
            {
                InvSymbol = invSymbol;
                RevitSymbol = revitSymbol;
            }
        }

        /// <summary>
        /// Returns the Inventor symbol for a Revit "standard" units given a Parameter.UnitsType enum
        /// </summary>
        public static string InvSymbolForRevitStandardUnits(Parameter.UnitsType eUnitsType)
        {
            // The TryGetValue result is ignored, so for an unmapped type the out value stays
            // default and InvSymbol comes back null.
            MapUnitsTypeToRevitUnits.TryGetValue(eUnitsType, out var revitStandardUnitsInfo);
            return revitStandardUnitsInfo.InvSymbol;
        }

        /// <summary>
        /// Returns the Revit symbol for a Revit "standard" units given a Parameter.UnitsType enum
        /// </summary>
        public static string RevitSymbolForRevitStandardUnits(Parameter.UnitsType eUnitsType)
        {
            // Same lookup; an unmapped type gives a null RevitSymbol, which differs from the empty
            // strings stored in the table.
            MapUnitsTypeToRevitUnits.TryGetValue(eUnitsType, out var revitStandardUnitsInfo);
            return revitStandardUnitsInfo.RevitSymbol;
        }
    }
}
