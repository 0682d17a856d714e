/*
 * Turns a connector whose definition holds an absolute origin and direction into a Revit connector
 * element. Create converts the origin and direction to Revit points. It asks ConnectorExtrusion
 * for a small cylinder there and takes the cylinder's planar face whose normal matches the
 * direction. It then passes that face's reference to one of five type-specific helpers, chosen by
 * the connector's definition type. Each helper turns TransactionFailException and Revit API
 * ApplicationException into ConnectorCreatorException with the ErrorCreateConnector code, so
 * callers catch one type for every creation failure.
 */
using System;

namespace InventorToRFA.Utils{
    internal class AbsoluteConnectorLocationCreator : IConnectorLocationCreator
    {
        /// <summary>
        /// Makes the Revit points, sketch elements and connector elements used below, and is also
        /// handed to each ConnectorExtrusion built in Create.
        /// </summary>
        private readonly IRevitObjectFactory _revitObjectFactory;
        /// <summary>
        /// Converts a BIM Matrix into the Revit transform that ConnectorExtrusion applies to the
        /// cylinder's origin and direction.
        /// </summary>
        private readonly IMatrixCreator _matrixCreator;

        public AbsoluteConnectorLocationCreator(IRevitObjectFactory revitObjectFactory, IMatrixCreator matrixCreator)
        {
            _revitObjectFactory = revitObjectFactory;
            _matrixCreator = matrixCreator;
        }
    
        public Autodesk.Revit.DB.ConnectorElement Create(BIMConnector bimConnector)
        {
            // The `as` cast gives null both when the location is missing and when it is some other
            // location kind, so both cases end in the ArgumentNullException below.
            var absoluteConnectorLocation = bimConnector.Definition.ConnectorLocation as AbsoluteConnectorLocation;
            if (absoluteConnectorLocation == null)
            {
                throw new ArgumentNullException(nameof(absoluteConnectorLocation));
            }

            Vector bimVector = absoluteConnectorLocation.Direction;
            Point bimPoint = absoluteConnectorLocation.Origin;

            // The direction becomes the cylinder axis; ConnectorExtrusion normalizes it after
            // transforming, so its length does not affect which face is chosen.
            Autodesk.Revit.DB.XYZ normal     = _revitObjectFactory.NewXYZ(bimVector.X, bimVector.Y, bimVector.Z);
            Autodesk.Revit.DB.XYZ origin     = _revitObjectFactory.NewXYZ(bimPoint.X, bimPoint.Y, bimPoint.Z);
            var                   extrusion  = new ConnectorExtrusion(_revitObjectFactory);
            // The transform is built from a default-constructed Matrix and is applied to
            // coordinates that the definition already gives as absolute values.
            var                   identity   = new Matrix();
            
            var                   transform  = _matrixCreator.Create(identity);
            
            // A size of -1 is not positive, so CreateBaseCylinder falls back to its maximum radius
            // of 0.01. The returned face is the cylinder cap whose normal points along the
            // direction, and every helper below reads its Reference to place the connector.
            Autodesk.Revit.DB.Face cylFace   = extrusion.CreateBaseCylinder(-1, normal, origin, transform);

            Autodesk.Revit.DB.ConnectorElement revitConnector;
            // Cable tray and conduit connectors need only the face. Electrical, duct and pipe
            // connectors also read a system type from the typed definition, and ducts read a
            // profile shape as well.
            switch (bimConnector.DefinitionType)
            {
                case BIMConnector.BIMConnectorDefinitionType.CableTrayConnector:
                    revitConnector = CreateCableTrayConnector(cylFace);
                    break;
                case BIMConnector.BIMConnectorDefinitionType.ConduitConnector:
                    revitConnector = CreateConduitConnector(cylFace);
                    break;
                case BIMConnector.BIMConnectorDefinitionType.ElectricalConnector:
                    revitConnector = CreateElectricalConnector(bimConnector, cylFace);
                    break;
                case BIMConnector.BIMConnectorDefinitionType.DuctConnector:
                    revitConnector = CreateDuctConnector(bimConnector, cylFace);
                    break;
                case BIMConnector.BIMConnectorDefinitionType.PipeConnector:
                    revitConnector = CreatePipeConnector(bimConnector, cylFace);
                    break;
                default: 
                    // Reached for any definition type outside the five handled cases; the
                    // exception carries the code but no inner exception.
                    throw new ConnectorCreatorException("Unknown connector type", ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }

            return revitConnector;
        }

        /// <summary>
        /// Places a cable tray connector on the face's reference. Only TransactionFailException and
        /// Revit ApplicationException are rewrapped; any other exception passes through unchanged.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreateCableTrayConnector(Autodesk.Revit.DB.Face face)
        {
            try
            {
                Autodesk.Revit.DB.ConnectorElement cableTrayConnectorElement = _revitObjectFactory.NewCableTrayConnector(face.Reference, null);
                return cableTrayConnectorElement;
            }
            catch (TransactionFailException e)
            {
                throw new ConnectorCreatorException("Failed to create CableTrayConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorCreatorException("Failed to create CableTrayConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }

        /// <summary>
        /// Same shape as the cable tray helper, but it calls the conduit factory method and uses a
        /// conduit-specific message.
        /// </summary>
        private Autodesk.Revit.DB.ConnectorElement CreateConduitConnector(Autodesk.Revit.DB.Face face)
        {
            try
            {
                Autodesk.Revit.DB.ConnectorElement conduitConnectorElement = _revitObjectFactory.NewConduitConnector(face.Reference, null);
                return conduitConnectorElement;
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

        private Autodesk.Revit.DB.ConnectorElement CreateDuctConnector(BIMConnector bimConnector, Autodesk.Revit.DB.Face face)
        {
            try
            {
                // The definition is read as the duct form, and ConnectorCreator maps its system
                // type and connector shape to the Revit enums before the connector is placed.
                var ductConnectorDefinition = bimConnector.Definition as BIMConnector.BIMDuctConnectorDefinition;
                Autodesk.Revit.DB.Mechanical.DuctSystemType revitDuctSystemType = ConnectorCreator.GetRevitDuctSystemType(ductConnectorDefinition.SystemType);
                Autodesk.Revit.DB.ConnectorProfileType revitConnectorProfileShape = ConnectorCreator.GetRevitConnectorProfileShape(ductConnectorDefinition.ConnectorShape);
                Autodesk.Revit.DB.ConnectorElement ductConnectorElement = _revitObjectFactory.NewDuctConnector(revitDuctSystemType, revitConnectorProfileShape, face.Reference, null);
                return ductConnectorElement;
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
        
        private Autodesk.Revit.DB.ConnectorElement CreateElectricalConnector(BIMConnector bimConnector, Autodesk.Revit.DB.Face face)
        {
            try
            {
                // The electrical definition's system type is mapped to the Revit electrical system
                // enum; no profile shape is involved.
                var electricalConnectorDefinition = bimConnector.Definition as BIMConnector.BIMElectricalConnectorDefinition;
                Autodesk.Revit.DB.Electrical.ElectricalSystemType revitElectricalSystemType = ConnectorCreator.GetRevitElectricalSystemType(electricalConnectorDefinition.SystemType);
                Autodesk.Revit.DB.ConnectorElement electricalConnectorElement = _revitObjectFactory.NewElectricalConnector(revitElectricalSystemType, face.Reference, null);
                return electricalConnectorElement;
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
        
        private Autodesk.Revit.DB.ConnectorElement CreatePipeConnector(BIMConnector bimConnector, Autodesk.Revit.DB.Face face)
        {
            try
            {
                // The pipe definition's system type is mapped to the Revit pipe system enum before
                // the pipe connector is placed on the face.
                var pipeConnectorDefinition = bimConnector.Definition as BIMConnector.BIMPipeConnectorDefinition;
                Autodesk.Revit.DB.Plumbing.PipeSystemType revitPipeSystemType = ConnectorCreator.GetRevitPipeSystemType(pipeConnectorDefinition.SystemType);
                Autodesk.Revit.DB.ConnectorElement pipeConnectorElement = _revitObjectFactory.NewPipeConnector(revitPipeSystemType, face.Reference, null);
                return pipeConnectorElement;
            }
            catch (TransactionFailException e)
            {
                throw new ConnectorCreatorException("Failed to create PipeConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException e)
            {
                throw new ConnectorCreatorException("Failed to create PipeConnector.", e, ErrorDefinitions.ErrorCode.ErrorCreateConnector);
            }
        }
    }
}
