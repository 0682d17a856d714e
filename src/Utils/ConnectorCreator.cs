/*
 * Turns a BIMConnector description into a configured Revit connector element. Create first has the
 * injected location creator place a bare ConnectorElement, then dispatches on the definition type
 * to one private builder per discipline: cable tray, conduit, electrical, duct or pipe. A builder
 * casts the connector's Definition to its own definition class, binds the connector's size
 * parameters to family parameters looked up through the element manager, and registers the element
 * under the BIMConnector Id; the duct builder skips this when its definition is missing. The duct,
 * electrical and pipe builders then write further built-in parameters inside one RevitTransaction
 * that is committed at the end. Static helpers map the BIM-side enums onto Revit enums, falling
 * back to a fixed value for anything unmatched, and every builder rewraps TransactionFailException
 * and Revit ApplicationException as ConnectorCreatorException.
 */
using System;
using ATFRevitWCFInterface;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Utility class to create Revit connectors.
    /// </summary>
    class ConnectorCreator : IConnectorCreator
    {
        /// <summary>
        /// Places the bare connector element that Create then configures; it is the first
        /// collaborator called for every connector.
        /// </summary>
        private readonly IConnectorLocationCreator _connectorLocationCreator;
        /// <summary>
        /// Supplies the document for transactions and the geometry helpers (XYZ, bound line,
        /// rotation) used to orient rectangular and oval connectors.
        /// </summary>
        private readonly IRevitObjectFactory _revitObjectFactory;
        /// <summary>
        /// Resolves family parameters by the ids stored in a definition, and keeps the mapping from
        /// BIMConnector Id to the created ConnectorElement.
        /// </summary>
        private readonly IRevitElementManager _revitElementManager;
        /// <summary>
        /// Binds a built-in connector parameter such as CONNECTOR_WIDTH to a family parameter, so
        /// the connector size follows that family parameter.
        /// </summary>
        private readonly IRevitParameterUtil _revitParameterUtil;

        /// <summary>
        /// Creates a new <see cref="ConnectorCreator"/> object.
        /// </summary>
        /// <param name="revitObjectFactory">The RevitObjectFactory object.</param>
        /// <param name="revitElementManager">The RevitElementManagerObject</param>
        /// <param name="connectorLocationCreator">The object to create connector locations (IConnectorLocationCreator).</param>
        /// <param name="revitParameterUtil">The object to conduct utilities for parameters (IRevitParameterUtil).</param>
        public ConnectorCreator(IRevitObjectFactory revitObjectFactory, IRevitElementManager revitElementManager, IConnectorLocationCreator connectorLocationCreator, IRevitParameterUtil revitParameterUtil)
        {
            // The dependencies are stored as given with no null checks, so a null one only fails
            // later when Create reaches the builder that uses it.
            _revitObjectFactory = revitObjectFactory;
            _revitElementManager = revitElementManager;
            _connectorLocationCreator = connectorLocationCreator;
            _revitParameterUtil = revitParameterUtil;
        }
        /// <summary>
        /// Creates a Revit connector that matches the information about the BIMConnector object.
        /// </summary>
        /// <param name="bimConnector">The BIMConnector object storing information about the connector.</param>
        /// <returns>The new Revit Connector object.</returns>
        /// <exception cref="ConnectorCreatorException">When there is an exception with connector creation.</exception>
        /// <exception cref="ArgumentNullException">When the input argument is null.</exception>
        public Autodesk.Revit.DB.ConnectorElement Create(BIMConnector bimConnector)
        {
            // The null check runs before the location creator is called, so a null input throws
            // without any element being placed in the document.
            if (bimConnector == null)
            {
                throw new ArgumentNullException("bimConnector");
            }

            // The element is created before the type is inspected, so an unknown DefinitionType
            // still leaves a placed connector behind when the default branch throws.
            Autodesk.Revit.DB.ConnectorElement revitConnector = _connectorLocationCreator.Create(bimConnector);

            // DefinitionType alone picks the builder. Each builder casts Definition with "as", so
            // a definition object of a different class arrives there as null instead of failing
            // the cast.
            switch (bimConnector.DefinitionType)
            {
                case BIMConnector.BIMConnectorDefinitionType.CableTrayConnector:
                    return CreateCableTrayConnector(bimConnector, revitConnector);
                case BIMConnector.BIMConnectorDefinitionType.ConduitConnector:
                    return CreateConduitConnector(bimConnector, revitConnector);
                case BIMConnector.BIMConnectorDefinitionType.ElectricalConnector:
                    return CreateElectricalConnector(bimConnector, revitConnector);
                case BIMConnector.BIMConnectorDefinitionType.DuctConnector:
                    return CreateDuctConnector(bimConnector, revitConnector);
                case BIMConnector.BIMConnectorDefinitionType.PipeConnector:
                    return CreatePipeConnector(bimConnector, revitConnector);
                default:
                    // Raised for any enum value not listed above, with the same error code the
                    // builders use for their own failures.
                    throw new ConnectorCreatorException("Unknown connector type", ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }
        /// <summary>
        /// Provides the Revit connector shape that corresponds to the given BIMConnectorShape.
        /// </summary>
        /// <param name="bimConnectorShape">The given BIMConnectorShape.</param>
        /// <returns>The Revit connector shape.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.ConnectorProfileType GetRevitConnectorProfileShape(BIMConnector.BIMConnectorShape bimConnectorShape)
        {
            // Pure lookup with no side effects. For example, OvalShape returns Oval, and any
            // unlisted value falls through to Rectangular, the same result as RectangularShape.
            switch (bimConnectorShape)
            {
                case BIMConnector.BIMConnectorShape.CircularShape:
                    return Autodesk.Revit.DB.ConnectorProfileType.Round;
                case BIMConnector.BIMConnectorShape.OvalShape:
                    return Autodesk.Revit.DB.ConnectorProfileType.Oval;
                case BIMConnector.BIMConnectorShape.RectangularShape:
                    return Autodesk.Revit.DB.ConnectorProfileType.Rectangular;
                // The fallback equals the RectangularShape mapping, so a caller cannot tell an
                // unknown shape from a rectangular one by the result.
                default:
                    return Autodesk.Revit.DB.ConnectorProfileType.Rectangular;
            }
        }
        /// <summary>
        /// Provides the Revit flow direction enum that corresponds to the given BIMFlowDirection.
        /// </summary>
        /// <param name="bimFlowDirection">The given BIMFlowDirection.</param>
        /// <returns>The Revit flow direction enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.FlowDirectionType GetRevitFlowDirection(BIMConnector.BIMFlowDirection bimFlowDirection)
        {
            // Used by both the duct and pipe builders, which cast the result to int before writing
            // it to their flow direction parameters.
            switch (bimFlowDirection)
            {
                case BIMConnector.BIMFlowDirection.BiDirectionFlowDirection:
                    return Autodesk.Revit.DB.FlowDirectionType.Bidirectional;
                case BIMConnector.BIMFlowDirection.InFlowDirection:
                    return Autodesk.Revit.DB.FlowDirectionType.In;
                case BIMConnector.BIMFlowDirection.OutFlowDirection:
                    return Autodesk.Revit.DB.FlowDirectionType.Out;
                default:
                    // An unknown direction becomes Bidirectional, the same result as
                    // BiDirectionFlowDirection.
                    return Autodesk.Revit.DB.FlowDirectionType.Bidirectional;
            }
        }
        /// <summary>
        /// Provides the Revit duct system type enum that corresponds to the given BIMDuctSystemType.
        /// </summary>
        /// <param name="bimDuctSystemType">The given BIMDuctSystemType.</param>
        /// <returns>The Revit duct system type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Mechanical.DuctSystemType GetRevitDuctSystemType(BIMConnector.BIMDuctSystemType bimDuctSystemType)
        {
            // Five explicit cases; UndefinedDuctSystem and every unlisted value both give
            // UndefinedSystemType.
            switch (bimDuctSystemType)
            {
                case BIMConnector.BIMDuctSystemType.ExhaustDuctSystem:
                    return Autodesk.Revit.DB.Mechanical.DuctSystemType.ExhaustAir;
                case BIMConnector.BIMDuctSystemType.OtherDuctSystem:
                    return Autodesk.Revit.DB.Mechanical.DuctSystemType.OtherAir;
                case BIMConnector.BIMDuctSystemType.ReturnDuctSystem:
                    return Autodesk.Revit.DB.Mechanical.DuctSystemType.ReturnAir;
                case BIMConnector.BIMDuctSystemType.SupplyDuctSystem:
                    return Autodesk.Revit.DB.Mechanical.DuctSystemType.SupplyAir;
                case BIMConnector.BIMDuctSystemType.UndefinedDuctSystem:
                    return Autodesk.Revit.DB.Mechanical.DuctSystemType.UndefinedSystemType;
                default:
                    return Autodesk.Revit.DB.Mechanical.DuctSystemType.UndefinedSystemType;
            }
        }
        /// <summary>
        /// Provides the Revit duct flow configuration enum type that corresponds to the given BIMDuctFlowConfiguration.
        /// </summary>
        /// <param name="bimDuctFlowConfig">The given BIMDuctFlowConfiguration.</param>
        /// <returns>The Revit DuctFlowConfigurationType.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Mechanical.DuctFlowConfigurationType GetRevitDuctFlowConfiguration(BIMConnector.BIMDuctFlowConfiguration bimDuctFlowConfig)
        {
            // The duct builder writes this result as an int and then switches again on the
            // original BIM value to decide which follow-up parameter to fill.
            switch (bimDuctFlowConfig)
            {
                case BIMConnector.BIMDuctFlowConfiguration.CalculatedDuctFlowConfig:
                    return Autodesk.Revit.DB.Mechanical.DuctFlowConfigurationType.Calculated;
                case BIMConnector.BIMDuctFlowConfiguration.PresetDuctFlowConfig:
                    return Autodesk.Revit.DB.Mechanical.DuctFlowConfigurationType.Preset;
                case BIMConnector.BIMDuctFlowConfiguration.SystemDuctFlowConfig:
                    return Autodesk.Revit.DB.Mechanical.DuctFlowConfigurationType.System;
                default:
                    // Unknown duct configurations map to System. The pipe counterpart below falls
                    // back to Calculated instead, so the two fallbacks differ.
                    return Autodesk.Revit.DB.Mechanical.DuctFlowConfigurationType.System;
            }
        }
        /// <summary>
        /// Provides the Revit DuctLossMethodType enum type that corresponds to the given BIMDuctLossMethodType.
        /// </summary>
        /// <param name="bimDuctLossMethod">The given BIMDuctLossMethod.</param>
        /// <returns>The Revit duct loss method type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Mechanical.DuctLossMethodType GetRevitDuctLossMethod(BIMConnector.BIMDuctLossMethodType bimDuctLossMethod)
        {
            // KCoefficient maps to Coefficient, SpecificLoss to SpecificLoss, and both None and
            // any unlisted value map to NotDefined.
            switch (bimDuctLossMethod)
            {
                case BIMConnector.BIMDuctLossMethodType.KCoefficientDuctLossMethod:
                    return Autodesk.Revit.DB.Mechanical.DuctLossMethodType.Coefficient;
                case BIMConnector.BIMDuctLossMethodType.NoneDuctLossMethod:
                    return Autodesk.Revit.DB.Mechanical.DuctLossMethodType.NotDefined;
                case BIMConnector.BIMDuctLossMethodType.SpecificLossDuctLossMethod:
                    return Autodesk.Revit.DB.Mechanical.DuctLossMethodType.SpecificLoss;
                default:
                    return Autodesk.Revit.DB.Mechanical.DuctLossMethodType.NotDefined;
            }
        }
        /// <summary>
        /// Provides the Revit ElectricalSystemType enum type that corresponds to the given BIMElectricalSystemType.
        /// </summary>
        /// <param name="bimElectricalSystemType">The given BIMElectricalSystemType.</param>
        /// <returns>The Revit electrical system type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Electrical.ElectricalSystemType GetRevitElectricalSystemType(BIMConnector.BIMElectricalSystemType bimElectricalSystemType)
        {
            // Nine explicit mappings. Every other value, including one with no Revit counterpart,
            // gives UndefinedSystemType.
            switch (bimElectricalSystemType)
            {
                case BIMConnector.BIMElectricalSystemType.CommunicationElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.Communication;
                case BIMConnector.BIMElectricalSystemType.ControlsElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.Controls;
                case BIMConnector.BIMElectricalSystemType.DataElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.Data;
                case BIMConnector.BIMElectricalSystemType.FireAlarmElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.FireAlarm;
                case BIMConnector.BIMElectricalSystemType.NurseCallElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.NurseCall;
                case BIMConnector.BIMElectricalSystemType.PowerBalancedElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerBalanced;
                case BIMConnector.BIMElectricalSystemType.PowerUnbalancedElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.PowerUnBalanced;
                case BIMConnector.BIMElectricalSystemType.SecurityElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.Security;
                case BIMConnector.BIMElectricalSystemType.TelephoneElectricalSystem:
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.Telephone;
                default:
                    // No BIM value is mapped to UndefinedSystemType explicitly; only this fallback
                    // produces it.
                    return Autodesk.Revit.DB.Electrical.ElectricalSystemType.UndefinedSystemType;
            }
        }
        /// <summary>
        /// Provides the Revit PowerFactorStateType enum type that corresponds to the given BIMElectricalPowerFactorState.
        /// </summary>
        /// <param name="bimElectricalPowerFactorState">The given BIMElectricalPowerFactorState.</param>
        /// <returns>The Revit power factor state type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Electrical.PowerFactorStateType GetRevitElectricalPowerFactorStateType (BIMConnector.BIMElectricalPowerFactorState bimElectricalPowerFactorState)
        {
            // Only two states are recognised, and anything else is treated as Lagging, the same
            // result as LaggingPowerFactorState.
            switch (bimElectricalPowerFactorState)
            {
                case BIMConnector.BIMElectricalPowerFactorState.LaggingPowerFactorState:
                    return Autodesk.Revit.DB.Electrical.PowerFactorStateType.Lagging;
                case BIMConnector.BIMElectricalPowerFactorState.LeadingPowerFactorState:
                    return Autodesk.Revit.DB.Electrical.PowerFactorStateType.Leading;
                default:
                    // The electrical builder reaches this mapping only for the two power system
                    // types, because the power factor state is written only in that branch.
                    return Autodesk.Revit.DB.Electrical.PowerFactorStateType.Lagging;
            }
        }
        /// <summary>
        /// Provides the Revit PipeSystemType enum type that corresponds to the given BIMPipeSystemType.
        /// </summary>
        /// <param name="bimPipeSystemType">The given BIMPipeSystemType.</param>
        /// <returns>The Revit pipe system type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Plumbing.PipeSystemType GetRevitPipeSystemType(BIMConnector.BIMPipeSystemType bimPipeSystemType)
        {
            // The Piper spelling in the BIM enum names is used as declared. UndefinedPiperSystem
            // and any unlisted value both give UndefinedSystemType.
            switch (bimPipeSystemType)
            {
                case BIMConnector.BIMPipeSystemType.DomesticColdWaterPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.DomesticColdWater;
                case BIMConnector.BIMPipeSystemType.DomesticHotWaterPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.DomesticHotWater;
                case BIMConnector.BIMPipeSystemType.FireProtectionDryPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.FireProtectDry;
                case BIMConnector.BIMPipeSystemType.FireProtectionOtherPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.FireProtectOther;
                case BIMConnector.BIMPipeSystemType.FireProtectionPreActionPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.FireProtectPreaction;
                case BIMConnector.BIMPipeSystemType.FireProtectionWetPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.FireProtectWet;
                case BIMConnector.BIMPipeSystemType.HydronicReturnPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.ReturnHydronic;
                case BIMConnector.BIMPipeSystemType.HydronicSupplyPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.SupplyHydronic;
                case BIMConnector.BIMPipeSystemType.OtherPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.OtherPipe;
                case BIMConnector.BIMPipeSystemType.SanitaryPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.Sanitary;
                case BIMConnector.BIMPipeSystemType.UndefinedPiperSystem:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.UndefinedSystemType;
                default:
                    return Autodesk.Revit.DB.Plumbing.PipeSystemType.UndefinedSystemType;
            }
        }
        /// <summary>
        /// Provides the Revit PipeFlowConfigurationType enum type that corresponds to the given BIMPipeFlowConfiguration.
        /// </summary>
        /// <param name="bimPipeFlowConfig">The given BIMPipeFlowConfiguration.</param>
        /// <returns>The Revit pipe flow configuration Type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Plumbing.PipeFlowConfigurationType GetRevitPipeFlowConfiguration(BIMConnector.BIMPipeFlowConfiguration bimPipeFlowConfig)
        {
            // FixtureUnitsPipeFlowConfig maps to Demand. The pipe builder pairs that case with the
            // fixture units parameter.
            switch (bimPipeFlowConfig)
            {
                case BIMConnector.BIMPipeFlowConfiguration.CalculatedPipeFlowConfig:
                    return Autodesk.Revit.DB.Plumbing.PipeFlowConfigurationType.Calculated;
                case BIMConnector.BIMPipeFlowConfiguration.PresetPipeFlowConfig:
                    return Autodesk.Revit.DB.Plumbing.PipeFlowConfigurationType.Preset;
                case BIMConnector.BIMPipeFlowConfiguration.SystemPipeFlowConfig:
                    return Autodesk.Revit.DB.Plumbing.PipeFlowConfigurationType.System;
                case BIMConnector.BIMPipeFlowConfiguration.FixtureUnitsPipeFlowConfig:
                    return Autodesk.Revit.DB.Plumbing.PipeFlowConfigurationType.Demand;
                default:
                    // Unknown pipe configurations fall back to Calculated, unlike the duct mapping
                    // whose fallback is System.
                    return Autodesk.Revit.DB.Plumbing.PipeFlowConfigurationType.Calculated;
            }
        }
        /// <summary>
        /// Provides the Revit PipeLossMethodType enum type that corresponds to the given BIMPipeLossMethodType.
        /// </summary>
        /// <param name="bimPipeLossMethod">The given BIMPipeLossMethodType.</param>
        /// <returns>The Revit pipe loss method type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static Autodesk.Revit.DB.Plumbing.PipeLossMethodType GetRevitPipeLossMethod(BIMConnector.BIMPipeLossMethodType bimPipeLossMethod)
        {
            // Returns the Revit enum; the pipe builder instead writes the int result of
            // GetRevitPipeLossMethodOption to the loss method parameter.
            switch (bimPipeLossMethod)
            {
                case BIMConnector.BIMPipeLossMethodType.KCoefficientPipeLossMethod:
                    return Autodesk.Revit.DB.Plumbing.PipeLossMethodType.Coefficient;
                case BIMConnector.BIMPipeLossMethodType.NonePipeLossMethod:
                    return Autodesk.Revit.DB.Plumbing.PipeLossMethodType.NotDefined;
                case BIMConnector.BIMPipeLossMethodType.SpecificLossPipeLossMethod:
                    return Autodesk.Revit.DB.Plumbing.PipeLossMethodType.SpecificLoss;
                default:
                    return Autodesk.Revit.DB.Plumbing.PipeLossMethodType.NotDefined;
            }
        }

        /// <summary>
        /// Provides the Revit PipeLossMethodType enum type that corresponds to the given BIMPipeLossMethodType as int value.
        /// </summary>
        /// <param name="bimPipeLossMethod">The given BIMPipeLossMethodType.</param>
        /// <returns>The Revit pipe loss method type enum.</returns>
        /// <remarks>This method does not have any error handling. It returns a default value when it could not find a corresponding shape.</remarks>
        public static int GetRevitPipeLossMethodOption(BIMConnector.BIMPipeLossMethodType bimPipeLossMethod)
        {
            // Same three cases as GetRevitPipeLossMethod, but the result is a plain int written
            // directly by Parameter.Set in the pipe builder. For example,
            // SpecificLossPipeLossMethod yields 4.
            switch (bimPipeLossMethod)
            {
                case BIMConnector.BIMPipeLossMethodType.KCoefficientPipeLossMethod:
                    // The integers are used as given: 2 for KCoefficient, 0 for None, 4 for
                    // SpecificLoss.
                    return 2;
                case BIMConnector.BIMPipeLossMethodType.NonePipeLossMethod:
                    return 0;
                case BIMConnector.BIMPipeLossMethodType.SpecificLossPipeLossMethod:
                    return 4;
                default:
                    // Unknown values share 0 with NonePipeLossMethod.
                    return 0;
            }
        }
        /// <summary>
        /// Sets the rotation of Connector.
        /// </summary>
        /// <param name="revitObjectFactory">The revitObjectFactory.</param>
        /// <param name="connectorElement">The connector element.</param>
        /// <param name="widthDirection">The width direction.</param>
        public void SetConnectorOrientation(IRevitObjectFactory revitObjectFactory, Autodesk.Revit.DB.ConnectorElement connectorElement, Vector widthDirection)
        {
            // Rotate connector to surface normal
            Autodesk.Revit.DB.Transform t = connectorElement.CoordinateSystem;
            // BasisX of the connector's coordinate system is taken as its current width direction
            // and compared with the requested one.
            Autodesk.Revit.DB.XYZ originalWidthDirection = t.BasisX;
            // Converts the BIM Vector to a Revit XYZ through the factory so it can take part in
            // the cross product below.
            Autodesk.Revit.DB.XYZ desiredDirectionXYZ = revitObjectFactory.NewXYZ(widthDirection.X, widthDirection.Y, widthDirection.Z);
            // A zero cross product means the two directions are parallel or opposite, so no turn
            // is made. For example, BasisX (1,0,0) against (-1,0,0) returns here, while against
            // (0,1,0) the cross product is (0,0,1) and the connector is rotated.
            if (originalWidthDirection.CrossProduct(desiredDirectionXYZ).IsZeroLength())
            {
                // Otherwise the code draws an axis along BasisZ through the connector origin and
                // rotates the element about it by a fixed quarter turn (pi/2), not by the measured
                // angle between the two directions.
                return;
            }

            // Create rotation axis in direction of normal
            Autodesk.Revit.DB.Line zAxis = revitObjectFactory.NewLineBound(t.Origin, t.Origin.Add(t.BasisZ));

            // rotate pi/2 radians
            revitObjectFactory.RotateElement(connectorElement, zAxis, Math.PI / 2);
        }

        /// <summary>
        /// Only a rectangular cable tray definition gets height and width bound and its orientation
        /// set. Registration happens for every shape, and no parameter transaction is opened.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreateCableTrayConnector(BIMConnector bimConnector, Autodesk.Revit.DB.ConnectorElement revitCableTrayConnector)
        {
            try
            {
                // A definition of another class yields null here rather than an
                // InvalidCastException.
                BIMConnector.BIMCableTrayConnectorDefinition cableTrayDefinition = bimConnector.Definition as BIMConnector.BIMCableTrayConnectorDefinition;

                // Comparing through int? makes a null definition compare as null, which never
                // equals the rectangular value. A missing definition therefore skips the sizing
                // block without throwing.
                if ((int)BIMConnector.BIMConnectorShape.RectangularShape == (int?)cableTrayDefinition?.ConnectorShape)
                {
                    // The height family parameter is resolved by the id carried in the definition
                    // and bound to CONNECTOR_HEIGHT on the connector.
                    Autodesk.Revit.DB.FamilyParameter heightParameter = _revitElementManager.FindFamilyParameter(cableTrayDefinition.HeightParameterId);
                    _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitCableTrayConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_HEIGHT, heightParameter);

                    Autodesk.Revit.DB.FamilyParameter widthParameter = _revitElementManager.FindFamilyParameter(cableTrayDefinition.WidthParameterId);
                    _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitCableTrayConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_WIDTH, widthParameter);

                    // Orientation is set after both size bindings, so the quarter-turn rotation
                    // applies to a connector whose width is already driven by the family
                    // parameter.
                    SetConnectorOrientation(_revitObjectFactory, revitCableTrayConnector, cableTrayDefinition.WidthDirection);
                }

                // Registration comes after sizing, so a failed binding throws before the connector
                // is recorded under the BIMConnector Id.
                _revitElementManager.RegisterConnectorElement(bimConnector.Id, revitCableTrayConnector);
                return revitCableTrayConnector;
            }
            catch (TransactionFailException e)
            {
                // Transaction failures are wrapped with the cable tray message and the shared
                // connector error code, and the original exception is kept as the inner exception.
                throw new ConnectorCreatorException("Failed to create CableTrayConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                // Revit API exceptions get the same wrapping, so callers only need to catch
                // ConnectorCreatorException.
                throw new ConnectorCreatorException("Failed to create CableTrayConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }

        /// <summary>
        /// Conduit connectors get a diameter binding only when circular, and no other parameters
        /// are written.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreateConduitConnector(BIMConnector bimConnector, Autodesk.Revit.DB.ConnectorElement revitConduitConnector)
        {
            try
            {
                BIMConnector.BIMConduitConnectorDefinition conduitDefinition = bimConnector.Definition as BIMConnector.BIMConduitConnectorDefinition;
                // The same int? comparison as the cable tray builder, so a null or non-conduit
                // definition just skips the diameter binding.
                if ((int)BIMConnector.BIMConnectorShape.CircularShape == (int?)conduitDefinition?.ConnectorShape)
                {
                    Autodesk.Revit.DB.FamilyParameter diameterParameter = _revitElementManager.FindFamilyParameter(conduitDefinition.DiameterParameterId);
                    _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitConduitConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_DIAMETER, diameterParameter);
                }
                // Runs whatever the shape, so a non-circular conduit connector is still registered
                // with no size binding.
                _revitElementManager.RegisterConnectorElement(bimConnector.Id, revitConduitConnector);
                return revitConduitConnector;
            }
            catch (TransactionFailException e)
            {
                throw new ConnectorCreatorException("Failed to create ConduitConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorCreatorException("Failed to create ConduitConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }

        /// <summary>
        /// Binds size parameters according to shape, orients rectangular and oval connectors,
        /// registers the element, then writes the flow, loss and description parameters in one
        /// transaction.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreateDuctConnector(BIMConnector bimConnector, Autodesk.Revit.DB.ConnectorElement revitDuctConnector)
        {
            try
            {
                BIMConnector.BIMDuctConnectorDefinition ductDefinition = bimConnector.Definition as BIMConnector.BIMDuctConnectorDefinition;
                // This builder alone returns early on a missing definition. The connector is then
                // neither registered nor given any parameters.
                if (ductDefinition == null)
                {
                    return revitDuctConnector;
                }

                // Shapes not listed fall through the switch with nothing bound, but registration
                // and the parameter transaction still run.
                switch (ductDefinition.ConnectorShape)
                {
                    case BIMConnector.BIMConnectorShape.CircularShape:
                        Autodesk.Revit.DB.FamilyParameter diameterParameter = _revitElementManager.FindFamilyParameter(ductDefinition.DiameterParameterId);
                        _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitDuctConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_DIAMETER, diameterParameter);
                        break;
                    // Rectangular and oval share one path: both bind height and width and then
                    // rotate toward the width direction.
                    case BIMConnector.BIMConnectorShape.RectangularShape:
                    case BIMConnector.BIMConnectorShape.OvalShape:
                        Autodesk.Revit.DB.FamilyParameter heightParameter = _revitElementManager.FindFamilyParameter(ductDefinition.HeightParameterId);
                        _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitDuctConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_HEIGHT, heightParameter);

                        Autodesk.Revit.DB.FamilyParameter widthParameter = _revitElementManager.FindFamilyParameter(ductDefinition.WidthParameterId);
                        _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitDuctConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_WIDTH, widthParameter);

                        // Orientation runs only for the shapes that have a width, so circular duct
                        // connectors keep the rotation the location creator gave them.
                        SetConnectorOrientation(_revitObjectFactory, revitDuctConnector, ductDefinition.WidthDirection);
                        break;
                }
                // Registration comes before the parameter transaction, so a failure while writing
                // parameters still leaves the connector registered.
                _revitElementManager.RegisterConnectorElement(bimConnector.Id, revitDuctConnector);

                // All parameter writes below share this one transaction, and Commit is the last
                // step inside it.
                using (var trans = new RevitTransaction(_revitObjectFactory.Document, "Set connector properties"))
                {
                    var flowDirectionParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_FLOW_DIRECTION_PARAM);
                    // Flow direction is stored as the int value of the mapped Revit enum.
                    flowDirectionParam.Set((int)GetRevitFlowDirection(ductDefinition.FlowDirection));

                    var flowConfigurationParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_FLOW_CONFIGURATION_PARAM);
                    flowConfigurationParam.Set((int)GetRevitDuctFlowConfiguration(ductDefinition.FlowConfiguration));

                    // The configuration is written first, then the matching follow-up value: a
                    // flow value for Preset, a flow factor for System. Calculated and unknown
                    // values write nothing more.
                    switch (ductDefinition.FlowConfiguration)
                    {
                        case BIMConnector.BIMDuctFlowConfiguration.PresetDuctFlowConfig:
                            var flowValueParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_FLOW_PARAM);
                            // SetValueString parses the expression as a display string in the
                            // document's units rather than as a raw internal number.
                            flowValueParam.SetValueString(ductDefinition.FlowValueExpression);
                            break;
                        case BIMConnector.BIMDuctFlowConfiguration.SystemDuctFlowConfig:
                            var flowFactorParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_SYSTEM_FLOW_FACTOR);
                            flowFactorParam.Set(ductDefinition.FlowFactor);
                            break;
                    }

                    // The loss method follows the same pattern: the mapped enum as an int, then a
                    // method-specific value.
                    var lossMethodParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_LOSS_METHOD_PARAM);
                    lossMethodParam.Set((int)GetRevitDuctLossMethod(ductDefinition.LossMethod));

                    // KCoefficient writes a numeric coefficient and SpecificLoss writes a pressure
                    // drop expression; None and unknown methods write nothing further.
                    switch (ductDefinition.LossMethod)
                    {
                        case BIMConnector.BIMDuctLossMethodType.KCoefficientDuctLossMethod:
                            var lossCoeffParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_LOSS_COEF_PARAM);
                            lossCoeffParam.Set(ductDefinition.LossCoefficient);
                            break;
                        case BIMConnector.BIMDuctLossMethodType.SpecificLossDuctLossMethod:
                            var lossCoeffForLengthParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_LOSS_PRESS_DROP_PARAM);
                            // The pressure drop is given as a unit-bearing string, so
                            // SetValueString is used rather than Set.
                            lossCoeffForLengthParam.SetValueString(ductDefinition.PressureDropExpression);
                            break;
                    }

                    // The description is written for every duct connector that reaches this point,
                    // whatever its shape or flow settings.
                    var descriptionParam = revitDuctConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_CONNECTOR_DESCRIPTION);
                    descriptionParam.Set(ductDefinition.Description);

                    // Commit follows the last write, so an exception from any Set leaves the using
                    // block before Commit and is then wrapped by the catches below.
                    trans.Commit();
                }
                return revitDuctConnector;
            }
            catch (TransactionFailException e)
            {
                throw new ConnectorCreatorException("Failed to create DuctConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorCreatorException("Failed to create DuctConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }

        /// <summary>
        /// Registers the connector and writes the description first; power-specific parameters
        /// follow only for balanced or unbalanced power systems. No size or orientation is applied.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreateElectricalConnector(BIMConnector bimConnector, Autodesk.Revit.DB.ConnectorElement revitElectricalConnector)
        {
            try
            {
                // The "as" cast is followed by no null check, so every later read goes through
                // electricalDefinition directly.
                BIMConnector.BIMElectricalConnectorDefinition electricalDefinition = bimConnector.Definition as BIMConnector.BIMElectricalConnectorDefinition;
                // Registration precedes the transaction, so the connector is recorded even if a
                // parameter write later fails.
                _revitElementManager.RegisterConnectorElement(bimConnector.Id, revitElectricalConnector);

                using (var trans = new RevitTransaction(_revitObjectFactory.Document, "Set connector properties"))
                {
                    var descriptionParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_CONNECTOR_DESCRIPTION);
                    descriptionParam.Set(electricalDefinition.Description);

                    // Only the two power system types carry load, motor, power factor, voltage and
                    // pole data. Every other system type gets just the description.
                    bool isBalancedOrUnbalanced = (electricalDefinition.SystemType == BIMConnector.BIMElectricalSystemType.PowerBalancedElectricalSystem || electricalDefinition.SystemType == BIMConnector.BIMElectricalSystemType.PowerUnbalancedElectricalSystem);
                    if (isBalancedOrUnbalanced)
                    {
                        // A null or empty classification name leaves the load classification
                        // parameter untouched. Otherwise the factory yields a classification
                        // object whose Id is written to the parameter.
                        if (!string.IsNullOrEmpty(electricalDefinition.LoadClassification))
                        {
                            var loadClassification = _revitObjectFactory.NewElectricalLoadClassification(electricalDefinition.LoadClassification);
                            var loadClassificationParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_LOAD_CLASSIFICATION_PARAM);
                            loadClassificationParam.Set(loadClassification.Id);
                        }

                        var hasMotorParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_HAS_MOTOR);
                        // The boolean is stored as 1 or 0, because the parameter is set with an
                        // integer.
                        hasMotorParam.Set(electricalDefinition.HasMotor ? 1 : 0);

                        var powerFactorParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_POWER_FACTOR);
                        powerFactorParam.Set(electricalDefinition.PowerFactor);

                        var powerFactorStateParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_POWER_FACTOR_STATE);
                        // The mapped state enum is stored as an int; unknown states end up as
                        // Lagging through the mapping's fallback.
                        powerFactorStateParam.Set((int)GetRevitElectricalPowerFactorStateType(electricalDefinition.PowerFactorState));

                        var voltageParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_VOLTAGE);
                        // The voltage is a unit-bearing expression, so it goes through
                        // SetValueString.
                        voltageParam.SetValueString(electricalDefinition.VoltageExpression);

                        var numberPolesParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_NUMBER_OF_POLES);
                        numberPolesParam.Set(electricalDefinition.NumberOfPoles);

                        // Balanced power writes one total apparent load; unbalanced writes
                        // per-phase loads instead.
                        if (electricalDefinition.SystemType == BIMConnector.BIMElectricalSystemType.PowerBalancedElectricalSystem)
                        {
                            var apparentLoadParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_APPARENT_LOAD);
                            apparentLoadParam.SetValueString(electricalDefinition.ApparentLoadExpression);
                        }
                        else if (electricalDefinition.SystemType == BIMConnector.BIMElectricalSystemType.PowerUnbalancedElectricalSystem)
                        {
                            // Phase A is always written for unbalanced power; phases B and C
                            // depend on the pole count.
                            var apparentLoadParam = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_APPARENT_LOAD_PHASEA);
                            apparentLoadParam.SetValueString(electricalDefinition.ApparentLoadPhase1Expression);

                            // The pole count decides how many phases get a load. For example, 2
                            // poles write phases A and B, 3 poles write A, B and C, and 1 pole
                            // writes only A.
                            if (electricalDefinition.NumberOfPoles >= 2)
                            {
                                var apparentLoadPhase2Param = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_APPARENT_LOAD_PHASEB);
                                apparentLoadPhase2Param.SetValueString(electricalDefinition.ApparentLoadPhase2Expression);
                            }
                            // Checked separately from the phase B test, so a 3-pole connector
                            // passes both and gets all three phase loads.
                            if (electricalDefinition.NumberOfPoles >= 3)
                            {
                                var apparentLoadPhase3Param = revitElectricalConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_ELEC_APPARENT_LOAD_PHASEC);
                                apparentLoadPhase3Param.SetValueString(electricalDefinition.ApparentLoadPhase3Expression);
                            }
                        }
                    }
                    // Commit and return both sit inside the using block, so the transaction is
                    // committed before the method returns the connector.
                    trans.Commit();
                    return revitElectricalConnector;
                }
            }
            catch (TransactionFailException e)
            {
                throw new ConnectorCreatorException("Failed to create ElectricalConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorCreatorException("Failed to create ElectricalConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }

        /// <summary>
        /// Binds the diameter for circular pipes, registers the connector, then writes flow,
        /// direction, loss, slope adjustment and description in one transaction.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreatePipeConnector(BIMConnector bimConnector, Autodesk.Revit.DB.ConnectorElement revitPipeConnector)
        {
            try
            {
                BIMConnector.BIMPipeConnectorDefinition pipeDefinition = bimConnector.Definition as BIMConnector.BIMPipeConnectorDefinition;

                // Only the circular shape gets a size binding. Pipe connectors are never oriented,
                // because this builder does not call SetConnectorOrientation.
                if (BIMConnector.BIMConnectorShape.CircularShape == pipeDefinition.ConnectorShape)
                {
                    Autodesk.Revit.DB.FamilyParameter diameterParameter = _revitElementManager.FindFamilyParameter(pipeDefinition.DiameterParameterId);
                    _revitParameterUtil.AssociateElementParameterToFamilyParameter(revitPipeConnector, Autodesk.Revit.DB.BuiltInParameter.CONNECTOR_DIAMETER, diameterParameter);
                }
                // As in the other builders, registration happens before any parameter write is
                // attempted.
                _revitElementManager.RegisterConnectorElement(bimConnector.Id, revitPipeConnector);

                using (var trans = new RevitTransaction(_revitObjectFactory.Document, "Set connector properties"))
                {
                    // The configuration is written as the int of the mapped Revit enum, and the
                    // follow-up switch below uses the original BIM value.
                    var flowConfigParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_FLOW_CONFIGURATION_PARAM);
                    flowConfigParam.Set((int)GetRevitPipeFlowConfiguration(pipeDefinition.FlowConfiguration));

                    // Preset writes a flow expression, and both System and FixtureUnits write
                    // FlowFactor to their own parameters. Calculated and unknown configurations
                    // write nothing more.
                    switch (pipeDefinition.FlowConfiguration)
                    {
                        case BIMConnector.BIMPipeFlowConfiguration.PresetPipeFlowConfig:
                            var presetFlowParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_FLOW_PARAM);
                            presetFlowParam.SetValueString(pipeDefinition.FlowValueExpression);
                            break;
                        case BIMConnector.BIMPipeFlowConfiguration.SystemPipeFlowConfig:
                            var systemFlowParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_DUCT_SYSTEM_FLOW_FACTOR);
                            systemFlowParam.Set(pipeDefinition.FlowFactor);
                            break;
                        // FixtureUnits reuses the FlowFactor field of the definition as the value
                        // of the fixture units parameter.
                        case BIMConnector.BIMPipeFlowConfiguration.FixtureUnitsPipeFlowConfig:
                            var fixtureUnitsParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_FLOW_FIXTURE_UNITS_PARAM);
                            fixtureUnitsParam.Set(pipeDefinition.FlowFactor);
                            break;
                    }

                    var flowDirectionParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_FLOW_DIRECTION_PARAM);
                    flowDirectionParam.Set((int)GetRevitFlowDirection(pipeDefinition.FlowDirection));

                    var lossMethodParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_LOSS_METHOD_PARAM);
                    // Unlike the duct builder, the loss method is written from the int returned by
                    // GetRevitPipeLossMethodOption, not from a cast Revit enum.
                    lossMethodParam.Set(GetRevitPipeLossMethodOption(pipeDefinition.LossMethod));

                    switch (pipeDefinition.LossMethod)
                    {
                        case BIMConnector.BIMPipeLossMethodType.KCoefficientPipeLossMethod:
                            var lossMethodCoeffParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_LOSS_COEF_PARAM);
                            lossMethodCoeffParam.Set(pipeDefinition.LossCoefficient);
                            break;
                        case BIMConnector.BIMPipeLossMethodType.SpecificLossPipeLossMethod:
                            var lossMethodCoeffForLenParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_LOSS_PRESS_DROP_PARAM);
                            lossMethodCoeffForLenParam.SetValueString(pipeDefinition.PressureDropExpression);
                            break;
                    }

                    // The boolean is stored as 1 or 0, and it is written for every pipe connector
                    // regardless of shape or flow settings.
                    var slopeAdjustParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_PIPE_SLOPE_ADJUSTMENT_PARAM);
                    slopeAdjustParam.Set((pipeDefinition.AllowSlopeAdjustment ? 1 : 0));

                    var descriptionParam = revitPipeConnector.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.RBS_CONNECTOR_DESCRIPTION);
                    descriptionParam.Set(pipeDefinition.Description);

                    // Commit follows the description write, the last parameter set, and the
                    // connector is returned from inside the using block.
                    trans.Commit();
                    return revitPipeConnector;
                }
            }
            catch (TransactionFailException e)
            {
                // Pipe failures are wrapped with their own message and the shared error code,
                // keeping the cause as the inner exception.
                throw new ConnectorCreatorException("Failed to create PipeConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorCreatorException("Failed to create PipeConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }
    }
}
