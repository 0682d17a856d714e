// Stand-in for the Revit host's API (Autodesk.Revit.Creation), which these machines lack: the
// factories that add elements to a document. Only NewExtrusion and NewFamilyInstance are reached
// by the jobs; the other members return a plain element of their type.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        public Options NewGeometryOptions()
        {
            return new Options();
        }

        public SweepProfile NewCurveLoopsProfile(CurveArrArray curves)
        {
            return new SweepProfile();
        }
    }

    public class Document
    {
        private readonly DB.Document _document;

        internal Document(DB.Document document)
        {
            _document = document;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            if (!symbol.IsActive)
                throw new Exceptions.ArgumentException("The family symbol is not active: " + symbol.Name);
            return _document.Add(new FamilyInstance { Symbol = symbol, Location = location });
        }
    }

    public class FamilyItemFactory
    {
        private readonly DB.Document _document;

        internal FamilyItemFactory(DB.Document document)
        {
            _document = document;
        }

        /// <summary>
        /// The isSolid flag is ignored in this stub, so a void extrusion is recorded like a solid
        /// one; Revit makes a void form when it is false.
        /// </summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            return _document.Add(new Extrusion { Profile = profile, SketchPlane = sketchPlane, EndOffset = end });
        }

        public Dimension NewAlignment(View view, Reference reference1, Reference reference2)
        {
            return _document.Add(new Dimension());
        }

        public Dimension NewDimension(View view, Line line, ReferenceArray references)
        {
            return _document.Add(new Dimension());
        }

        public Form NewExtrusionForm(bool isSolid, ReferenceArray profile, XYZ direction)
        {
            return _document.Add(new Form());
        }

        public Form NewLoftForm(bool isSolid, ReferenceArrayArray profiles)
        {
            return _document.Add(new Form());
        }

        public Form NewSweptBlendForm(bool isSolid, ReferenceArray path, ReferenceArrayArray profiles)
        {
            return _document.Add(new Form());
        }

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane)
        {
            return _document.Add(new ModelCurve());
        }

        public ReferencePoint NewReferencePoint(XYZ position)
        {
            return _document.Add(new ReferencePoint());
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View view)
        {
            return _document.Add(new ReferencePlane());
        }

        public ReferencePlane NewReferencePlane2(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPnt, View view)
        {
            return _document.Add(new ReferencePlane());
        }

        public Revolution NewRevolution(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, Line axis, double startAngle, double endAngle)
        {
            return _document.Add(new Revolution());
        }

        public Sweep NewSweep(bool isSolid, ReferenceArray path, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation)
        {
            return _document.Add(new Sweep());
        }
    }
}
