/*
 * Describes one connector as an id, a kind tag and a polymorphic definition whose subclass carries
 * the fields for cable tray, conduit, duct, electrical or pipe connectors. The nested enums list
 * the choices those fields allow, and every subclass inherits a shape and a location from the
 * abstract base. The XmlInclude list lets XmlSerializer write and read whichever subclass is
 * assigned to the Definition property, which is declared as the abstract type.
 */
using System.Xml.Serialization;

namespace InventorToRFA
{
  public class BIMConnector
  {
    #region Enum Definitions

    /// <summary>
    /// Each enum here uses implicit ordinals from zero, so an unset property of any of these types
    /// reads as its first member, for example CableTrayConnector here or UndefinedShape below;
    /// XmlSerializer writes member names, so renaming a member changes the serialized text.
    /// </summary>
    public enum BIMConnectorDefinitionType
    {
      CableTrayConnector,
      ConduitConnector,
      DuctConnector,
      ElectricalConnector,
      PipeConnector
    }

    public enum BIMConnectorShape
    {
      UndefinedShape,
      RectangularShape,
      CircularShape,
      OvalShape
    }

    public enum BIMDuctFlowConfiguration
    {
      CalculatedDuctFlowConfig,
      PresetDuctFlowConfig,
      SystemDuctFlowConfig
    }

    public enum BIMDuctLossMethodType
    {
      KCoefficientDuctLossMethod,
      NoneDuctLossMethod,
      SpecificLossDuctLossMethod
    }

    public enum BIMDuctSystemType
    {
      ExhaustDuctSystem,
      OtherDuctSystem,
      ReturnDuctSystem,
      SupplyDuctSystem,
      UndefinedDuctSystem
    }

    public enum BIMElectricalPowerFactorState
    {
      LaggingPowerFactorState,
      LeadingPowerFactorState
    }

    public enum BIMElectricalSystemType
    {
      CommunicationElectricalSystem,
      ControlsElectricalSystem,
      DataElectricalSystem,
      FireAlarmElectricalSystem,
      NurseCallElectricalSystem,
      PowerBalancedElectricalSystem,
      PowerUnbalancedElectricalSystem,
      SecurityElectricalSystem,
      TelephoneElectricalSystem
    }

    public enum BIMFlowDirection
    {
      BiDirectionFlowDirection,
      InFlowDirection,
      OutFlowDirection
    }

    public enum BIMPipeFlowConfiguration
    {
      CalculatedPipeFlowConfig,
      PresetPipeFlowConfig,
      SystemPipeFlowConfig,
      FixtureUnitsPipeFlowConfig
    }

    public enum BIMPipeLossMethodType
    {
      KCoefficientPipeLossMethod,
      NonePipeLossMethod,
      SpecificLossPipeLossMethod
    }

    public enum BIMPipeSystemType
    {
      DomesticColdWaterPiperSystem,
      DomesticHotWaterPiperSystem,
      FireProtectionDryPiperSystem,
      FireProtectionOtherPiperSystem,
      FireProtectionPreActionPiperSystem,
      FireProtectionWetPiperSystem,
      HydronicReturnPiperSystem,
      HydronicSupplyPiperSystem,
      OtherPiperSystem,
      SanitaryPiperSystem,
      UndefinedPiperSystem
    }

    #endregion

    #region Class Properties

    public uint Id { get; set; }

    /// <summary>
    /// Set separately from Definition, and nothing in this class ties the two together. Code that
    /// switches on this tag expects Definition to hold the matching subclass, for example
    /// PipeConnector with BIMPipeConnectorDefinition.
    /// </summary>
    public BIMConnectorDefinitionType DefinitionType { get; set; }

    public BIMConnectorDefinition Definition { get; set; }

    #endregion

    /// <summary>
    /// Every concrete subclass must be listed here, because XmlSerializer rejects a derived type it
    /// was not told about when serializing through the abstract Definition property.
    /// </summary>
    [XmlInclude(typeof(BIMCableTrayConnectorDefinition))]
    [XmlInclude(typeof(BIMConduitConnectorDefinition))]
    [XmlInclude(typeof(BIMDuctConnectorDefinition))]
    [XmlInclude(typeof(BIMElectricalConnectorDefinition))]
    [XmlInclude(typeof(BIMPipeConnectorDefinition))]
    public abstract class BIMConnectorDefinition
    {
      public BIMConnectorShape ConnectorShape { get; set; }

      public BIMConnectorLocation ConnectorLocation { get; set; }
    }

    public class BIMCableTrayConnectorDefinition : BIMConnectorDefinition
    {
      /// <summary>
      /// Holds ids rather than sizes; an id that is never set reads as zero.
      /// </summary>
      public uint HeightParameterId { get; set; }

      public uint WidthParameterId { get; set; }

      public Vector WidthDirection { get; set; }
    }

    public class BIMConduitConnectorDefinition : BIMConnectorDefinition
    {
      public uint DiameterParameterId { get; set; }
    }

    public class BIMDuctConnectorDefinition : BIMConnectorDefinition
    {
      public string Description { get; set; }

      public uint DiameterParameterId { get; set; }

      public uint HeightParameterId { get; set; }

      public uint WidthParameterId { get; set; }
      public Vector WidthDirection { get; set; }

      /// <summary>
      /// These flow and loss settings parallel the pipe definition's, but each uses its own
      /// duct-specific enum, so values of one enum type cannot be shared between the two.
      /// </summary>
      public BIMDuctFlowConfiguration FlowConfiguration { get; set;  }

      public BIMFlowDirection FlowDirection { get; set; }

      public string FlowValueExpression { get; set; }

      public double FlowFactor { get; set; }

      public BIMDuctLossMethodType LossMethod { get; set; }

      public string PressureDropExpression { get; set; }

      public double LossCoefficient { get; set; }

      public BIMDuctSystemType SystemType { get; set; }
    }

    public class BIMElectricalConnectorDefinition : BIMConnectorDefinition
    {
      /// <summary>
      /// Loads and voltage are kept as expression strings, unlike PowerFactor and NumberOfPoles,
      /// which are stored as numbers.
      /// </summary>
      public string ApparentLoadExpression { get; set; }

      public string ApparentLoadPhase1Expression { get; set; }

      public string ApparentLoadPhase2Expression { get; set; }

      public string ApparentLoadPhase3Expression { get; set; }

      public string VoltageExpression { get; set; }

      public string Description { get; set; }

      public string LoadClassification { get; set; }

      public bool HasMotor { get; set; }

      public int NumberOfPoles { get; set; }

      /// <summary>
      /// A plain double with no range check here; PowerFactorState records separately whether it is
      /// lagging or leading.
      /// </summary>
      public double PowerFactor { get; set; }

      public BIMElectricalPowerFactorState PowerFactorState { get; set; }

      public BIMElectricalSystemType SystemType { get; set; }
    }

    public class BIMPipeConnectorDefinition : BIMConnectorDefinition
    {
      public string Description { get; set; }

      public uint DiameterParameterId { get; set; }

      /// <summary>
      /// Held apart from DiameterParameterId, so a pipe connector can reference two separate
      /// parameter ids.
      /// </summary>
      public uint NominalDiameterParameterId { get; set; }

      public bool AllowSlopeAdjustment { get; set; }

      public BIMPipeFlowConfiguration FlowConfiguration { get; set; }

      public BIMFlowDirection FlowDirection { get; set; }

      public string FlowValueExpression { get; set; }

      public double FlowFactor { get; set; }

      public BIMPipeLossMethodType LossMethod { get; set; }

      public string PressureDropExpression { get; set; }

      public double LossCoefficient { get; set; }

      public BIMPipeSystemType SystemType { get; set; }
    }
  }
}
