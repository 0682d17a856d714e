/*
 * Checks library pieces the conversion calls into: the status of an error code by its range, unit
 * symbols for parameter units, the typed ModelProperty made from a value, key lookup in
 * ModelPropertyCollection and typed XML reading of settings.
 */
using System;

using ATFRevitWCFInterface;
using InventorToRFA.Utils;

using Xunit;

namespace InventorToRFA.Tests
{
  public class LibraryCallTests
  {
    /// <summary>
    /// ErrorEnd, WarningBegin and ErrorUndefined give Unknown, so the range markers themselves
    /// belong to no status range.
    /// </summary>
    [Theory]
    [InlineData(ErrorDefinitions.ErrorCode.ErrorCreateConnector, ErrorDefinitions.Status.Error)]
    [InlineData(ErrorDefinitions.ErrorCode.WarningCreatorParamFormulaInvalid, ErrorDefinitions.Status.Warning)]
    [InlineData(ErrorDefinitions.ErrorCode.Ok, ErrorDefinitions.Status.Ok)]
    [InlineData(ErrorDefinitions.ErrorCode.WarningCreatorOmniClass, ErrorDefinitions.Status.Information)]
    [InlineData(ErrorDefinitions.ErrorCode.ErrorEnd, ErrorDefinitions.Status.Unknown)]
    [InlineData(ErrorDefinitions.ErrorCode.WarningBegin, ErrorDefinitions.Status.Unknown)]
    [InlineData(ErrorDefinitions.ErrorCode.ErrorUndefined, ErrorDefinitions.Status.Unknown)]
    public void GetStatus_gives_the_status_of_the_code_range(ErrorDefinitions.ErrorCode code, ErrorDefinitions.Status status)
    {
      Assert.Equal(status, ErrorDefinitions.GetStatus(code));
    }

    /// <summary>
    /// Text has no entry in the unit map, so both lookups return null instead of throwing.
    /// </summary>
    [Theory]
    [InlineData(Parameter.UnitsType.Length, "ft", "'")]
    [InlineData(Parameter.UnitsType.Flow, "ft^3/min", "CFM")]
    [InlineData(Parameter.UnitsType.Text, null, null)]
    public void Unit_symbols_come_from_the_map_and_a_type_not_in_it_has_none(Parameter.UnitsType unitsType, string inventorSymbol, string revitSymbol)
    {
      Assert.Equal(inventorSymbol, RevitUnitsUtils.InvSymbolForRevitStandardUnits(unitsType));
      Assert.Equal(revitSymbol, RevitUnitsUtils.RevitSymbolForRevitStandardUnits(unitsType));
    }

    [Theory]
    [InlineData(3, typeof(ModelPropertyInt))]
    [InlineData(2.5, typeof(ModelPropertyDouble))]
    [InlineData(true, typeof(ModelPropertyBool))]
    [InlineData("text", typeof(ModelPropertyString))]
    public void ModelProperty_Create_makes_the_type_of_the_value(object value, Type expected)
    {
      ModelProperty property = ModelProperty.Create("group", "name", value);

      Assert.IsType(expected, property);
      // Each subclass keeps its value in a public field named Value, read here by reflection so
      // one test covers every case.
      Assert.Equal(value, expected.GetField("Value").GetValue(property));
      Assert.Equal("group", property.GroupName);
    }

    [Fact]
    public void ModelProperty_Create_takes_decimals_parameters_and_dates_and_gives_null_for_other_types()
    {
      var parameter = new Parameter { Name = "Width" };

      Assert.Equal(1.5m, Assert.IsType<ModelPropertyDecimal>(ModelProperty.Create("g", "n", 1.5m)).Value);
      // A Parameter value is stored as the same instance.
      Assert.Same(parameter, Assert.IsType<ModelPropertyParameter>(ModelProperty.Create("g", "n", parameter)).Value);
      Assert.Equal(new DateTime(2026, 3, 1), Assert.IsType<ModelPropertyDateTime>(ModelProperty.Create("g", "n", new DateTime(2026, 3, 1))).Value);
      // A float is not one of the handled types, so Create returns null.
      Assert.Null(ModelProperty.Create("g", "n", 1.5f));
    }

    [Fact]
    public void The_collection_finds_a_property_by_its_outer_name()
    {
      var properties = new ModelPropertyCollection();
      properties.Add("manufacturer", ModelProperty.Create("identity_data", "Manufacturer", "Acme"));

      Assert.True(properties.ContainsKey("manufacturer"));
      // Lookup uses the key given to Add and is case-sensitive, so the property's own name
      // "Manufacturer" doesn't match.
      Assert.False(properties.ContainsKey("Manufacturer"));
    }

    [Fact]
    public void FromXmlString_reads_typed_settings()
    {
      // xsi:type chooses the ModelProperty subclass, and ModelProperties is read as a list of
      // ModelPropertyWithName entries that are indexed by position below.
      var settings = XmlStringSerializer.FromXmlString<DerivedSubstituteIFCExportSettings>(
        "<DerivedSubstituteIFCExportSettings xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><FileVersion>IFC4DTV</FileVersion><Data>" +
        "<BimComponentDescription><ModelProperties><ModelPropertyWithName><Name>cost</Name><ModelProperty xsi:type='ModelPropertyInt'><Value>7</Value></ModelProperty></ModelPropertyWithName></ModelProperties></BimComponentDescription>" +
        "</Data></DerivedSubstituteIFCExportSettings>");

      Assert.Equal(DerivedSubstituteIFCExportSettings.IFCFileVersion.IFC4DTV, settings.FileVersion);
      Assert.Equal(7, Assert.IsType<ModelPropertyInt>(settings.Data.BimComponentDescription.ModelProperties[0].ModelProperty).Value);
    }
  }
}
