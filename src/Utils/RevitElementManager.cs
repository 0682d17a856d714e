/*
 * Keeps registries for one family document that map uint ids of source entities to the Revit
 * elements created for them: sketch planes, model curves, reference planes, family parameters,
 * features, solid bodies, materials and connectors. Each kind has its own dictionary, so one id
 * may appear under several kinds at once. Find methods return null for an unknown id instead of
 * throwing. Register methods expect each id once per kind, except RegisterSolidBody, which
 * replaces.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    class RevitElementManager : IRevitElementManager
    {
        private Document _familyDocument;
        private Dictionary<uint, SketchPlane> _sketchPlaneDict = new Dictionary<uint, SketchPlane>();
        private Dictionary<uint, ModelCurve> _sketchEntityDict = new Dictionary<uint, ModelCurve>();
        private Dictionary<uint, ReferencePlane> _referencePlaneDict = new Dictionary<uint, ReferencePlane>();
        private Dictionary<uint, FamilyParameter> _familyParameterDict = new Dictionary<uint, FamilyParameter>();
        private Dictionary<uint, CombinableElement> _featureDict = new Dictionary<uint, CombinableElement>();
        private Dictionary<uint, CombinableElement> _solidBodyDict = new Dictionary<uint, CombinableElement>();
        private Dictionary<uint, Material> _materialDict = new Dictionary<uint, Material>();
        private Dictionary<uint, ConnectorElement> _connectorDict = new Dictionary<uint, ConnectorElement>();

        public RevitElementManager(Document familyDocument)
        {
            _familyDocument = familyDocument;
        }

        public ReferencePlane FindReferencePlane(uint elementId)
        {
            // TryGetValue leaves ret null on a miss, so callers must check for null rather than
            // catch an exception; the other Find methods behave the same way.
            _referencePlaneDict.TryGetValue(elementId, out ReferencePlane ret);
            return ret;
        }

        public void RegisterReferencePlane(uint id, ReferencePlane element)
        {
            // Dictionary.Add throws ArgumentException if the id is already registered, here and in
            // every Register method except RegisterSolidBody.
            _referencePlaneDict.Add(id, element);
        }

        public ModelCurve FindReferenceCurve(uint id)
        {
            ModelCurve ret = null;
            _sketchEntityDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterReferenceCurve(uint id, ModelCurve referenceCurve)
        {
            _sketchEntityDict.Add(id, referenceCurve);
        }

        public SketchPlane FindSketchPlane(uint id)
        {
            SketchPlane ret = null;
            _sketchPlaneDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterSketchPlane(uint id, SketchPlane sketchPlane)
        {
            _sketchPlaneDict.Add(id, sketchPlane);
        }

        public FamilyParameter FindFamilyParameter(uint id)
        {
            FamilyParameter ret = null;
            _familyParameterDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterFamilyParameter(uint id, FamilyParameter familyParameter)
        {
            _familyParameterDict.Add(id, familyParameter);
        }

        public CombinableElement FindFeature(uint id)
        {
            CombinableElement ret = null;
            _featureDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterFeature(uint id, CombinableElement combinableElement)
        {
            _featureDict.Add(id, combinableElement);
        }

        public CombinableElement FindSolidBody(uint id)
        {
            CombinableElement ret = null;
            _solidBodyDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterSolidBody(uint id, CombinableElement solidBody)
        {
            // Removing first (a no-op when the id is absent) lets a repeated id replace the stored
            // body instead of throwing, so FindSolidBody returns the most recently registered one.
            _solidBodyDict.Remove(id);
            _solidBodyDict.Add(id, solidBody);
        }

        public Material FindMaterial(uint id)
        {
            Material ret = null;
            _materialDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterMaterial(uint id, Material material)
        {
            _materialDict.Add(id, material);
        }

        public ConnectorElement FindConnectorElement(uint id)
        {
            ConnectorElement ret = null;
            _connectorDict.TryGetValue(id, out ret);
            return ret;
        }

        public void RegisterConnectorElement(uint id, ConnectorElement connectorElement)
        {
            _connectorDict.Add(id, connectorElement);
        }
    }
}
