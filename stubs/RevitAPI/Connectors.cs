// Stand-in for the Revit host's API (Autodesk.Revit.DB and its MEP namespaces), which these
// machines lack: connector elements made on a planar face, their kinds, system types and links.

using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace Autodesk.Revit.DB
{
    public enum Domain
    {
        DomainUndefined,
        DomainHvac,
        DomainElectrical,
        DomainPiping,
        DomainCableTrayConduit
    }

    public enum ConnectorProfileType
    {
        Invalid,
        Round,
        Rectangular,
        Oval
    }

    public enum FlowDirectionType
    {
        Bidirectional,
        In,
        Out
    }

    /// <summary>
    /// A connector on a planar face: its coordinate system has the face's origin, the face's x
    /// vector as BasisX and the face normal as BasisZ.
    /// </summary>
    public class ConnectorElement : Element
    {
        internal Domain Domain { get; private set; }

        internal string SystemType { get; private set; }

        internal ConnectorProfileType Shape { get; private set; }

        public Transform CoordinateSystem { get; internal set; }

        public XYZ Origin => CoordinateSystem.Origin;

        internal ConnectorElement LinkedConnector { get; private set; }

        public void SetLinkedConnectorElement(ConnectorElement otherConnector)
        {
            LinkedConnector = otherConnector;
        }

        public static ConnectorElement CreateCableTrayConnector(Document document, Reference planarFace)
        {
            return Create(document, Domain.DomainCableTrayConduit, "CableTray", ConnectorProfileType.Rectangular, planarFace);
        }

        /// <summary>
        /// This and each of the other overloads taking an Edge ignore the edge and fall through to
        /// the face-only version, so the connector's width direction is always the face's x vector;
        /// Revit instead uses the given edge in placing the connector.
        /// </summary>
        public static ConnectorElement CreateCableTrayConnector(Document document, Reference planarFace, Edge edge)
        {
            return CreateCableTrayConnector(document, planarFace);
        }

        public static ConnectorElement CreateConduitConnector(Document document, Reference planarFace)
        {
            return Create(document, Domain.DomainCableTrayConduit, "Conduit", ConnectorProfileType.Round, planarFace);
        }

        public static ConnectorElement CreateConduitConnector(Document document, Reference planarFace, Edge edge)
        {
            return CreateConduitConnector(document, planarFace);
        }

        public static ConnectorElement CreateDuctConnector(Document document, DuctSystemType ductSystemType, ConnectorProfileType profileShape, Reference planarFace)
        {
            return Create(document, Domain.DomainHvac, ductSystemType.ToString(), profileShape, planarFace);
        }

        public static ConnectorElement CreateDuctConnector(Document document, DuctSystemType ductSystemType, ConnectorProfileType profileShape, Reference planarFace, Edge edge)
        {
            return CreateDuctConnector(document, ductSystemType, profileShape, planarFace);
        }

        public static ConnectorElement CreateElectricalConnector(Document document, ElectricalSystemType electricalSystemType, Reference planarFace)
        {
            return Create(document, Domain.DomainElectrical, electricalSystemType.ToString(), ConnectorProfileType.Invalid, planarFace);
        }

        public static ConnectorElement CreateElectricalConnector(Document document, ElectricalSystemType electricalSystemType, Reference planarFace, Edge edge)
        {
            return CreateElectricalConnector(document, electricalSystemType, planarFace);
        }

        public static ConnectorElement CreatePipeConnector(Document document, PipeSystemType pipeSystemType, Reference planarFace)
        {
            return Create(document, Domain.DomainPiping, pipeSystemType.ToString(), ConnectorProfileType.Round, planarFace);
        }

        public static ConnectorElement CreatePipeConnector(Document document, PipeSystemType pipeSystemType, Reference planarFace, Edge edge)
        {
            return CreatePipeConnector(document, pipeSystemType, planarFace);
        }

        private static ConnectorElement Create(Document document, Domain domain, string systemType, ConnectorProfileType shape, Reference planarFace)
        {
            if (!(planarFace?.GeometryObject is PlanarFace face))
                throw new Exceptions.ArgumentException("The reference is not a planar face.");
            var coordinateSystem = Transform.Identity;
            coordinateSystem.Origin = face.Origin;
            coordinateSystem.BasisX = face.XVector;
            coordinateSystem.BasisY = face.FaceNormal.CrossProduct(face.XVector);
            coordinateSystem.BasisZ = face.FaceNormal;
            return document.Add(new ConnectorElement { Domain = domain, SystemType = systemType, Shape = shape, CoordinateSystem = coordinateSystem });
        }

        internal override string Describe()
        {
            return "domain " + Domain + ", system " + SystemType + ", profile " + Shape + ", origin " + Origin
                + ", direction " + CoordinateSystem.BasisZ + ", width direction " + CoordinateSystem.BasisX
                + (LinkedConnector == null ? "" : ", linked to element " + LinkedConnector.Id.IntegerValue);
        }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType
    {
        UndefinedSystemType,
        SupplyAir,
        ReturnAir,
        ExhaustAir,
        OtherAir
    }

    public enum DuctFlowConfigurationType
    {
        Calculated,
        Preset,
        System
    }

    public enum DuctLossMethodType
    {
        NotDefined,
        Coefficient,
        SpecificLoss
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeSystemType
    {
        UndefinedSystemType,
        SupplyHydronic,
        ReturnHydronic,
        DomesticHotWater,
        DomesticColdWater,
        Sanitary,
        FireProtectWet,
        FireProtectDry,
        FireProtectPreaction,
        FireProtectOther,
        OtherPipe
    }

    public enum PipeFlowConfigurationType
    {
        Calculated,
        Preset,
        System,
        Demand
    }

    public enum PipeLossMethodType
    {
        NotDefined,
        Coefficient,
        SpecificLoss
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType
    {
        UndefinedSystemType,
        Data,
        PowerCircuit,
        PowerBalanced,
        PowerUnBalanced,
        Telephone,
        Security,
        FireAlarm,
        NurseCall,
        Controls,
        Communication
    }

    public enum PowerFactorStateType
    {
        Lagging,
        Leading
    }

    public class ElectricalLoadClassification : Element
    {
        public static ElectricalLoadClassification Create(Document document, string name)
        {
            return document.Add(new ElectricalLoadClassification { Name = name });
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    /// <summary>
    /// This enum has only NonStructural, unlike Revit's, which also lists Beam, Brace, Column,
    /// Footing and other structural kinds.
    /// </summary>
    public enum StructuralType
    {
        NonStructural
    }
}
