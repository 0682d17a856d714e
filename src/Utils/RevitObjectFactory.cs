/*
 * Wraps Revit API creation and edit calls for one family document, so callers get new geometry,
 * reference planes, dimensions, connectors, sweeps and parameters through one object. Many methods
 * that change the document follow the same pattern: open a RevitTransaction named for the step,
 * make one Revit call, adjust the result where needed, commit, and return the new element. The
 * pure helpers that build lines, arcs, planes, arrays and transforms open no transaction. The
 * document, its FamilyManager, its FamilyCreate factory and the creation application are captured
 * once in the constructor and shared by every method, so an instance always works on the document
 * it was built with.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Implements IRevitObjectFactory against the single Document fixed at construction; nothing
    /// rebinds it afterwards.
    /// </summary>
    internal class RevitObjectFactory : IRevitObjectFactory
    {
        #region Member variables

        /// <summary>
        /// FamilyManager of Document, used by NewDimension to lock the parameter that labels a
        /// dimension.
        /// </summary>
        public readonly FamilyManager _familyManager;
        /// <summary>
        /// FamilyCreate factory of Document, used for alignments, dimensions, extrusions, lofts,
        /// model curves, reference points, reference planes and revolutions.
        /// </summary>
        private readonly Autodesk.Revit.Creation.FamilyItemFactory _familyItemFactory;
        /// <summary>
        /// Supplied by the caller rather than read from the document; used only for planes and
        /// geometry options.
        /// </summary>
        private readonly Autodesk.Revit.Creation.Application _creationApplication;

        #endregion
      
        #region Properties

        public Document Document { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Reads the document-level factories once, so every later call shares them and no method
        /// looks them up again.
        /// </summary>
        public RevitObjectFactory(Document document, Autodesk.Revit.Creation.Application creationApplication) 
        {
            Document = document;
            _familyManager = document.FamilyManager;
            _familyItemFactory = Document.FamilyCreate;
            _creationApplication = creationApplication;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The as cast gives null both when the id resolves to no element and when the element is
        /// not a T, instead of throwing.
        /// </summary>
        public T GetElement<T>(ElementId elementId) where T : Element
        {
            return Document.GetElement(elementId) as T;
        }

        /// <summary>
        /// Same lookup by Reference; a type mismatch also yields null.
        /// </summary>
        public T GetElement<T>(Reference elementRef) where T : Element
        {
            return Document.GetElement(elementRef) as T;
        }

        /// <summary>
        /// Writes ViewVisibility_Ignore into the element's visibility-categories parameter inside
        /// its own transaction; the element must expose that built-in parameter, because the value
        /// is set without a null check.
        /// </summary>
        public void SetElementInvisible(CombinableElement combineElement)
        {
            using var revitTransaction = new RevitTransaction(Document, "Set Invisible");
            var parameter = combineElement.get_Parameter(BuiltInParameter.IDS_REVIT_PARAM_VIEW_VISIBILITY_CATS);
            parameter.Set((int) ViewVisibility.ViewVisibility_Ignore);
            revitTransaction.Commit();
        }
        
        /// <summary>
        /// Writes the owner family's category and OmniClass number only where they differ from the
        /// requested values, and returns before opening any transaction when both already match. A
        /// BuiltInCategory that does not resolve leaves category null, which counts as already set,
        /// so only the OmniClass number can change in that case.
        /// </summary>
        public void SetFamilyCategory(BuiltInCategory builtInCategory, string omniClassNumber)
        {
            var family = Document.OwnerFamily;
            var currentCategory = family.FamilyCategory;
            var isCategorySet = true;
            var category = Document.Settings.Categories[builtInCategory];

            if (category != null && !category.Equals(currentCategory))
            {
                isCategorySet = false;
            }

            var omniClassNumberParameter = family.get_Parameter(BuiltInParameter.FAMILY_HOST_CONCEPT_OMNICLASS_NUMBER);
            var currentOmniClassNumber = omniClassNumberParameter.AsString();
            // Plain string equality, so a null current value differs from any non-null requested
            // number and will be written.
            var isOmniClassNumberSet = currentOmniClassNumber == omniClassNumber;

            if (isCategorySet && isOmniClassNumberSet) { return; }

            // Opened only after both checks, so an unchanged family never starts a transaction.
            using var revitTransaction = new RevitTransaction(Document, "Set Family Category");
            if (!isCategorySet)
            {
                Document.OwnerFamily.FamilyCategory = category;
            }
            if (!isOmniClassNumberSet)
            {
                omniClassNumberParameter.Set(omniClassNumber);
            }

            revitTransaction.Commit();
        }

        /// <summary>
        /// A one-element array is returned as is, with no transaction, because there is nothing to
        /// merge; larger arrays are combined by Revit into one new element, which is returned.
        /// </summary>
        public CombinableElement CombineElements(CombinableElementArray combineElementArray)
        {
            if (combineElementArray.Size == 1)
            {
                return combineElementArray[0];
            }

            using var revitTransaction = new RevitTransaction(Document, "Combine Elements");
            var newCombinableElement = Document.CombineElements(combineElementArray);
            revitTransaction.Commit();
            return newCombinableElement;
        }

        /// <summary>
        /// Copies within the same document, applying transform to each copy, and returns the ids of
        /// the new copies, not the originals.
        /// </summary>
        public ICollection<ElementId> CopyElements(ICollection<ElementId> elements, Transform transform)
        {
            using var revitTransaction = new RevitTransaction(Document, "Copy Elements");
            var options = new CopyPasteOptions();
            var newElements = ElementTransformUtils.CopyElements(Document, elements, Document, transform, options);
            revitTransaction.Commit();
            return newElements;
        }

        public void PaintFace(ElementId elementId, Face face, ElementId materialId)
        {
            using var revitTransaction = new RevitTransaction(Document, "Paint Face");
            Document.Paint(elementId, face, materialId);
            revitTransaction.Commit();
        }

        /// <summary>
        /// Rotates the element in place about axis; the Revit API takes the angle in radians.
        /// </summary>
        public void RotateElement(Element element, Line axis, double angle)
        {
            using var revitTransaction = new RevitTransaction(Document, "Rotate Element");
            ElementTransformUtils.RotateElement(Document, element.Id, axis, angle);
            revitTransaction.Commit();
        }

        /// <summary>
        /// Finds a free appearance asset name by appending a counter to the original name. For
        /// example, if "Steel" and "Steel(1)" exist, the loop tests "Steel(1)" and then returns
        /// "Steel(2)". The suffix is always built from the original name, so suffixes never nest.
        /// </summary>
        private string GetAvailableAppearanceAssetElementName(string name)
        {
            var newName = name;
            var index = 0;
            while (AppearanceAssetElement.GetAppearanceAssetElementByName(Document, newName) != null)
            {
                newName = string.Format("{0}({1})", name, ++index);
            }

            return newName;
        }

        #endregion

        #region Revit API Wrapper

        /// <summary>
        /// The alignment is locked before commit, so the two references stay aligned when the
        /// family flexes.
        /// </summary>
        public Dimension NewAlignment(View view, Reference reference1, Reference reference2)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Alignment");
            var dimension = _familyItemFactory.NewAlignment(view, reference1, reference2);
            dimension.IsLocked = true;
            revitTransaction.Commit();
            return dimension;
        }

        public Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            return Arc.Create(end0, end1, pointOnArc);
        }

        public Arc NewCircle(Plane plane, double radius)
        {
            return Arc.Create(plane, radius, 0, 6.314601233715483);
        }

        public CombinableElementArray NewCombineElementArray()
        {
            return new CombinableElementArray();
        }

        public CurveArray NewCurveArray()
        {
            return new CurveArray();
        }

        public CurveArrArray NewCurveArrArray()
        {
            return new CurveArrArray();
        }

        /// <summary>
        /// Measures the distance between two reference planes and, when a parameter is given,
        /// drives that distance with it.
        /// </summary>
        public Dimension NewDimension(View view, ReferencePlane referencePlane1, ReferencePlane referencePlane2, FamilyParameter parameter)
        {
            var referenceArray = new ReferenceArray();
            referenceArray.Append(RevitAPIWrapper.ReferenceOfReferencePlane(referencePlane1));
            referenceArray.Append(RevitAPIWrapper.ReferenceOfReferencePlane(referencePlane2));
            // The dimension line starts at plane 1's free end and runs along plane 1's normal, so
            // it crosses both planes at a right angle. For example, free end (0,0,0) with normal
            // (1,0,0) gives a line to (1,0,0).
            var origin = referencePlane1.FreeEnd;
            var end = origin.Add(referencePlane1.Normal);
            var line = Line.CreateBound(origin, end);

            using var revitTransaction = new RevitTransaction(Document, "New Dimension");
            var dimension = _familyItemFactory.NewDimension(view, line, referenceArray); 
            
            dimension.IsLocked = true;

            // Labelling the locked dimension with the parameter and then locking the parameter
            // ties the plane spacing to the parameter value.
            if (parameter != null)
            {
                dimension.FamilyLabel = parameter;
                _familyManager.SetParameterLocked(parameter, locked: true);
            }

            revitTransaction.Commit();
            return dimension;
        }

        /// <summary>
        /// extent gives both the direction and the length of the extruded form.
        /// </summary>
        public Form NewExtrusionForm(SketchPlane sketchPlane, ReferenceArray profile, XYZ extent, bool isSolid)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Extrusion");
            var form = _familyItemFactory.NewExtrusionForm(isSolid, profile, extent);
            revitTransaction.Commit();
            return form;
        }

        /// <summary>
        /// Revit receives the height end minus start, and the offsets are then set explicitly. For
        /// example, start 2 and end 5 create a height of 3, then give StartOffset 2 and EndOffset 5
        /// from the sketch plane.
        /// </summary>
        public Extrusion NewExtrusion(SketchPlane sketchPlane, CurveArrArray profile, double startOffset, double endOffset, bool isSolid)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Extrusion");
            var height = endOffset - startOffset;
            var extrusion = _familyItemFactory.NewExtrusion(isSolid, profile, sketchPlane, height);
            extrusion.StartOffset = startOffset;
            extrusion.EndOffset = endOffset;
            revitTransaction.Commit();
            return extrusion;
        }

        public Form NewLoft(ReferenceArrayArray profiles, bool isSolid)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Loft");
            var form = _familyItemFactory.NewLoftForm(isSolid, profiles);
            revitTransaction.Commit();
            return form;
        }

        /// <summary>
        /// Adds the parameter straight through the document's FamilyManager and opens no
        /// transaction here, so the caller must already be inside one.
        /// </summary>
        public FamilyParameter NewFamilyParameter(string parameterName, ForgeTypeId parameterGroup, ForgeTypeId parameterType, bool isInstance)
        {
            return Document.FamilyManager.AddParameter(parameterName, parameterGroup, parameterType, isInstance);
        }

        /// <summary>
        /// With an edge, the connector is placed using that edge; with a null edge, only the planar
        /// face reference is used. The conduit, duct, electrical and pipe connector methods below
        /// make the same choice.
        /// </summary>
        public ConnectorElement NewCableTrayConnector(Reference planarFace, Edge edge)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Cable Tray Connector");
            var cableTrayConnector = edge != null
                ? ConnectorElement.CreateCableTrayConnector(Document, planarFace, edge)
                : ConnectorElement.CreateCableTrayConnector(Document, planarFace);
            revitTransaction.Commit();
            return cableTrayConnector;
        }

        public ConnectorElement NewConduitConnector(Reference planarFace, Edge edge)
        {
            using var revitTransaction = new RevitTransaction(Document, "New conduit connector");
            var conduitConnector = edge != null
                ? ConnectorElement.CreateConduitConnector(Document, planarFace, edge)
                : ConnectorElement.CreateConduitConnector(Document, planarFace);
            revitTransaction.Commit();
            return conduitConnector; 
        }

        public ConnectorElement NewDuctConnector(DuctSystemType ductSystemType, ConnectorProfileType profileShape, Reference planarFace, Edge edge)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Duct connector");
            var ductConnector = edge != null
                ? ConnectorElement.CreateDuctConnector(Document, ductSystemType, profileShape, planarFace, edge)
                : ConnectorElement.CreateDuctConnector(Document, ductSystemType, profileShape, planarFace);
            revitTransaction.Commit();
            return ductConnector;
        }

        /// <summary>
        /// Scans every ElectricalLoadClassification in the document and returns the first whose
        /// name matches exactly, so repeated calls with the same name return one element. A new
        /// classification is created only when none matches, and without a transaction opened here.
        /// </summary>
        public ElectricalLoadClassification NewElectricalLoadClassification(string name)
        {
            var collector = new FilteredElementCollector(Document);
            collector.OfClass(typeof(ElectricalLoadClassification));
            var iterator = collector.GetElementIterator();
            while (!iterator.IsDone())
            {
                if (iterator.Current != null && iterator.Current.Name == name)
                {
                    return iterator.Current as ElectricalLoadClassification;
                }

                iterator.MoveNext();
            }

            return ElectricalLoadClassification.Create(Document, name);
        }

        public ConnectorElement NewElectricalConnector(ElectricalSystemType electricalSystemType, Reference planarFace,
            Edge edge)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Electrical Connector");
            var connector =  edge != null
                ? ConnectorElement.CreateElectricalConnector(Document, electricalSystemType, planarFace, edge)
                : ConnectorElement.CreateElectricalConnector(Document, electricalSystemType, planarFace);
            revitTransaction.Commit();
            return connector;
        }

        public ConnectorElement NewPipeConnector(PipeSystemType pipeSystemType, Reference planarFace, Edge edge)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Pipe Connector");
            var connector = edge != null
                ? ConnectorElement.CreatePipeConnector(Document, pipeSystemType, planarFace, edge)
                : ConnectorElement.CreatePipeConnector(Document, pipeSystemType, planarFace);
            
            revitTransaction.Commit();
            return connector;
        }

        public FilteredElementCollector NewFilteredElementCollector()
        {
            return new FilteredElementCollector(Document);
        }

        public Line NewLineBound(XYZ endpoint1, XYZ endpoint2)
        {
            return Line.CreateBound(endpoint1, endpoint2);
        }

        public Options NewOptions()
        {
            return new Options();
        }

        /// <summary>
        /// Delegates to RevitAPIWrapper with the creation application; note the argument order,
        /// normal first and then origin.
        /// </summary>
        public Plane NewPlane(XYZ normal, XYZ origin)
        {
            return RevitAPIWrapper.CreatePlaneByNormalAndOrigin(_creationApplication, normal, origin);
        }

        public ReferenceArray NewReferenceArray()
        {
            return new ReferenceArray();
        }

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Model Curve");
            var modelCurve = _familyItemFactory.NewModelCurve(geometryCurve, sketchPlane);
            revitTransaction.Commit();
            return modelCurve;
        }

        /// <summary>
        /// Created as a model curve and converted to a reference line in the same transaction, so
        /// callers only ever see the reference form.
        /// </summary>
        public ModelCurve NewReferenceCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Reference Curve");
            var modelCurve = _familyItemFactory.NewModelCurve(geometryCurve, sketchPlane);
            modelCurve.ChangeToReferenceLine();
            revitTransaction.Commit();
            return modelCurve;
        }

        /// <summary>
        /// Opens no transaction of its own, so the caller must already be in one.
        /// </summary>
        public ReferencePoint NewReferencePoint(XYZ xyz)
        {
            return _familyItemFactory.NewReferencePoint(xyz);
        }

        /// <summary>
        /// Like NewReferencePoint, this runs without a transaction of its own.
        /// </summary>
        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View view)
        {
            return _familyItemFactory.NewReferencePlane(bubbleEnd, freeEnd, cutVec, view); 
        }

        /// <summary>
        /// Builds the plane through three points, then checks its normal against revitPlaneNormal:
        /// if the normal points exactly opposite, the plane is flipped so that it ends up facing
        /// the requested way. A normal that matches, or that is neither equal nor opposite, is left
        /// alone.
        /// </summary>
        public ReferencePlane NewReferencePlaneByPoints(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPt, XYZ revitPlaneNormal, View view)
        {
            using var revitTransaction = new RevitTransaction(Document, "New Reference Plane");
            var referencePlane = _familyItemFactory.NewReferencePlane2(bubbleEnd, freeEnd, thirdPt, view);

            // Minus 1 is correct here since we're flipping the direction of the axis
            if (referencePlane.Normal.Normalize().Negate().IsAlmostEqualTo(revitPlaneNormal))
            {
                referencePlane.Flip();
            }

            revitTransaction.Commit();
            return referencePlane;
        }

        /// <summary>
        /// Revit receives the angles in ascending order, and a reversed pair is restored
        /// afterwards. For example, start π and end 0 create the revolution with 0 to π, then write
        /// StartAngle π and EndAngle 0.
        /// </summary>
        public Revolution NewRevolution(SketchPlane sketchPlane, CurveArrArray profile, Line axis, double startAngle, double endAngle, bool isSolid)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Revolution");
            var isReversed = startAngle > endAngle;
            var revolution = _familyItemFactory.NewRevolution(isSolid, profile, sketchPlane, axis, isReversed ? endAngle : startAngle, isReversed ? startAngle : endAngle);

            if (isReversed)
            {
                revolution.StartAngle = startAngle;
                revolution.EndAngle = endAngle;
            }

            revitTransaction.Commit();
            return revolution;
        }

        public SketchPlane NewSketchPlane(Plane plane)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Sketch Plane");
            var sketchPlane = SketchPlane.Create(Document, plane);
            revitTransaction.Commit();
            return sketchPlane;
        }

        public SketchPlane NewSketchPlane(PlanarFace planarFace)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Sketch Plane");
            // Built from the face's Reference, so the face must come from geometry that carries
            // references.
            var sketchPlane = SketchPlane.Create(Document, planarFace.Reference);
            revitTransaction.Commit();
            return sketchPlane;
        }

        public SketchPlane NewSketchPlane(ElementId referencePlaneId)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Sketch Plane");
            var sketchPlane = SketchPlane.Create(Document, referencePlaneId);
            revitTransaction.Commit();
            return sketchPlane;
        }

        /// <summary>
        /// Rotates the sketch plane half a turn about a line through its origin along its X
        /// direction. This reverses its normal and Y direction while keeping the origin and the X
        /// axis.
        /// </summary>
        public void FlipSketchPlane(SketchPlane sketchPlane)
        {
            using var revitTransaction = new RevitTransaction(Document, "Flip sketch plane");
            var elementId = sketchPlane.Id;
            var plane = sketchPlane.GetPlane();
            // The axis is one X vector long, starting at the plane origin.
            var axis = NewLineBound(plane.Origin, plane.Origin.Add(plane.XVec));
            ElementTransformUtils.RotateElement(Document, elementId, axis, Math.PI);
            revitTransaction.Commit();
        }

        /// <summary>
        /// profileLocationCurveIndex selects the path curve that carries the profile, and
        /// profileLocation sets where on that curve it sits.
        /// </summary>
        public Sweep NewSweep(ReferenceArray path, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profileLocation, bool isSolid)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Sweep");
            var sweep = Document.FamilyCreate.NewSweep(isSolid, path, profile, profileLocationCurveIndex, profileLocation);
            revitTransaction.Commit();
            return sweep;
        }

        /// <summary>
        /// Builds a swept blend form from the path and profile references; it shares the "Create
        /// Sweep" transaction name with NewSweep.
        /// </summary>
        public Form NewSweepForm(ReferenceArray path, ReferenceArrayArray profile, bool isSolid)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Sweep");
            var sweep = Document.FamilyCreate.NewSweptBlendForm(isSolid, path, profile);
            revitTransaction.Commit();
            return sweep;
        }

        public SweepProfile NewSweepProfile(CurveArrArray curArrArr)
        {
            using var revitTransaction = new RevitTransaction(Document, "Create Sweep Profile");
            // Uses the document's own application creation object rather than the
            // _creationApplication field.
            var sweepProfile = Document.Application.Create.NewCurveLoopsProfile(curArrArr);
            revitTransaction.Commit();
            return sweepProfile;
        }

        /// <summary>
        /// Starts from identity, with no rotation or translation, for callers to build on.
        /// </summary>
        public Transform NewTransform()
        {
            return new Transform(Transform.Identity);
        }

        public XYZ NewXYZ(double x, double y, double z)
        {
            return new XYZ(x, y, z);
        }
        
        /// <summary>
        /// Creates the isometric 3D view directly, with no transaction opened here.
        /// </summary>
        public View3D CreateIsometric(ElementId viewFamilyTypeId)
        {
            return View3D.CreateIsometric(Document, viewFamilyTypeId);
        }
        
        public Options NewGeometryOptions()
        {
            return _creationApplication.NewGeometryOptions();
        }

        #endregion
    }
}
