using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Collections.Generic;

namespace InventorToRFA.Utils
{
    /// <summary>
    /// Provides a common interface to create Revit objects and call Revit methods.
    /// <br/>
    /// All access to the Revit API should be provided through this interface.
    /// </summary>
    internal interface IRevitObjectFactory
    {
        /// <summary>
        /// The Revit document associated with the Revit object factory.
        /// </summary>
        Document Document { get; }

        /// <summary>
        /// Returns Revit element from Revit document.
        /// </summary>
        /// <typeparam name="T">Revit element</typeparam>
        /// <param name="elementId">The element id of Revit element.</param>
        /// <returns>An instance of Revit element or null.</returns>
        T GetElement<T>(ElementId elementId) where T : Element;

        /// <summary>
        /// Returns Revit element from Revit document.
        /// </summary>
        /// <typeparam name="T">Revit element</typeparam>
        /// <param name="elementRef">Reference to Revit element.</param>
        /// <returns>An instance of Revit element or null.</returns>
        T GetElement<T>(Reference elementRef) where T : Element;

        #region Element methods

        /// <summary>
        /// Set element visibility property to non-visible.
        /// </summary>
        /// <param name="combineElement">Wrapper class around GeometryObject items.</param>
        void SetElementInvisible(CombinableElement combineElement);

        #endregion

        #region Family methods

        /// <summary>
        /// Set the category of the current family document.
        /// </summary>
        /// <param name="builtInCategory">The built-in category.</param>
        /// <param name="omniClassNumber">The Omniclass number.</param>
        void SetFamilyCategory(BuiltInCategory builtInCategory, string omniClassNumber);

        #endregion

        #region Geometry methods

        /// <summary>
        /// Flip orientation of a normal for a sketch plane.
        /// </summary>
        /// <param name="sketchPlane">The sketch plane.</param>
        void FlipSketchPlane(SketchPlane sketchPlane);

        /// <summary>
        /// Rotate an Element around the given axis.
        /// </summary>
        /// <param name="element">The element to rotate.</param>
        /// <param name="axis">The axis of rotation.</param>
        /// <param name="angle">The angle to rotate the element.</param>
        void RotateElement(Element element, Line axis, double angle);

        #endregion

        #region Material methods

        /// <summary>
        /// Assign the material to the given face.
        /// </summary>
        /// <param name="elementId">Revit element id.</param>
        /// <param name="face">The face class encapsulates the basic geometric and rendering properties of a
        /// face in a solid.</param>
        /// <param name="materialId">Paints the given face using that material.</param>
        void PaintFace(ElementId elementId, Face face, ElementId materialId);

        #endregion

        #region Revit factory methods

        /// <summary>
        /// Creates an element by merging a list of solids.
        /// </summary>
        /// <param name="combineElementArray">Wrapper class around GeometryObject items.</param>
        /// <returns>The combined element or null.</returns>
        CombinableElement CombineElements(CombinableElementArray combineElementArray);

        /// <summary>
        /// Copies a collection of elements and optionally applies a transform.
        /// </summary>
        /// <param name="elements">The collection of element ids in the document to be copied.</param>
        /// <param name="transform">
        /// The transform to apply to the newly copied element. The translation component of the transform is ignored.<br/>
        /// If no transform is provided, the copied element is placed directly in the same location as the original element.
        /// </param>
        /// <returns>The instance of a collection of copied elements.</returns>
        ICollection<ElementId> CopyElements(ICollection<ElementId> elements, Transform transform);

        /// <summary>
        /// Creates a new linear alignment dimension.
        /// </summary>
        /// <param name="view">The view the dimension should appear.</param>
        /// <param name="reference1">The first reference.</param>
        /// <param name="reference2">The second reference.</param>
        /// <returns>The instance of a dimension.</returns>
        Dimension NewAlignment(View view, Reference reference1, Reference reference2);

        /// <summary>
        /// Creates an arc that passes through three points.
        /// </summary>
        /// <param name="end0">The first endpoint of the arc.</param>
        /// <param name="end1">The second endpoint of the arc.</param>
        /// <param name="pointOnArc">The point on the arc used to interpolate the arc.</param>
        /// <returns>The instance of an arc.</returns>
        Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc);

        /// <summary>
        /// Creates a circle.
        /// </summary>
        /// <param name="plane">The plane on which the circle lies.</param>
        /// <param name="radius">The radius of the circle.</param>
        /// <returns>The instance of an arc.</returns>
        Arc NewCircle(Plane plane, double radius);

        /// <summary>
        /// Create a new CombineElementArray.
        /// </summary>
        /// <returns>The CombineElementArray.</returns>
        CombinableElementArray NewCombineElementArray();

        /// <summary>
        /// Creates a CurveArray.
        /// </summary>
        /// <returns>The CurveArray.</returns>
        CurveArray NewCurveArray();

        /// <summary>
        /// Creates a CurveArrArray.
        /// </summary>
        /// <returns>The CurveArrArray.</returns>
        CurveArrArray NewCurveArrArray();

        /// <summary>
        /// Create a new Dimension instance.
        /// </summary>
        /// <param name="view">The view the dimension should appear.</param>
        /// <param name="referencePlane1">The first reference plane.</param>
        /// <param name="referencePlane2">The second reference plane.</param>
        /// <param name="parameter">The instance to a family parameter.</param>
        /// <returns>The instance of a dimension.</returns>
        Dimension NewDimension(View view, ReferencePlane referencePlane1, ReferencePlane referencePlane2, FamilyParameter parameter);

        /// <summary>
        /// Creates a new extrusion element.
        /// </summary>
        /// <param name="sketchPlane">The sketch plane where the sketch profile lies.</param>
        /// <param name="profile">The sketch profile to be used to create a new extrusion solid.</param>
        /// <param name="startOffset">The start offset from sketch plane to bottom of extruded element.</param>
        /// <param name="endOffset">The end offset from sketch plane to top of extruded element.</param>
        /// <param name="isSolid">Solid or void.</param>
        /// <returns>The instance of an extrusion.</returns>
        Extrusion NewExtrusion(SketchPlane sketchPlane, CurveArrArray profile, double startOffset, double endOffset, bool isSolid);

        /// <summary>
        /// Create a new solid extrusion, without creating a family parameter.
        /// </summary>
        /// <param name="sketchPlane">The sketch plane where the sketch profile lies.</param>
        /// <param name="profile">The sketch profile to be used to create a new extrusion solid.</param>
        /// <param name="extent">The extent of new extrusion solid. The X,Y property specifies the start and end offset.</param>
        /// <param name="isSolid">Solid or void.</param>
        /// <returns>A form with a single extrusion.</returns>
        Form NewExtrusionForm(SketchPlane sketchPlane, ReferenceArray profile, XYZ extent, bool isSolid);

        /// <summary>
        /// Creates a new family parameter of the given type.
        /// </summary>
        /// <param name="parameterName">The user name (case-insensitive) of the new shared parameter.</param>
        /// <param name="parameterGroup">The parameter group in which the new parameter should appear.</param>
        /// <param name="parameterType">The type of parameter to add.</param>
        /// <param name="isInstance">True if the parameter is an instance parameter, and false if it is a type parameter.</param>
        /// <returns>The new or existing parameter.</returns>
        FamilyParameter NewFamilyParameter(string parameterName, ForgeTypeId parameterGroup, ForgeTypeId parameterType, bool isInstance);

        /// <summary>
        /// Creates a new cable tray connector with a supplied face and edge.
        /// </summary>
        /// <param name="planarFace">The face reference to plane of a connector.</param>
        /// <param name="edge">The edge of cable tray connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement NewCableTrayConnector(Reference planarFace, Edge edge);

        /// <summary>
        /// Creates a new conduit connector with a supplied face and edge.
        /// </summary>
        /// <param name="planarFace">The face reference to plane of a connector.</param>
        /// <param name="edge">The edge of conduit connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement NewConduitConnector(Reference planarFace, Edge edge);

        /// <summary>
        /// Creates a new duct connector with a supplied face, edge, system type and profile.
        /// </summary>
        /// <param name="ductSystemType">The duct system type.</param>
        /// <param name="profileShape">The type of profile to connect.</param>
        /// <param name="planarFace">The face reference to plane of a connector.</param>
        /// <param name="edge">The edge of duct connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement NewDuctConnector(DuctSystemType ductSystemType, ConnectorProfileType profileShape, Reference planarFace, Edge edge);

        /// <summary>
        /// Creates a new ElectricalLoadClassification and insert it into the document.
        /// </summary>
        /// <param name="name">The name of the new ElectricalLoadClassification.</param>
        /// <returns>The new created ElectricalLoadClassification.</returns>
        ElectricalLoadClassification NewElectricalLoadClassification(string name);

        /// <summary>
        /// Creates a new electrical connector with a supplied face and edge.
        /// </summary>
        /// <param name="electricalSystemType">The electrical system type.</param>
        /// <param name="planarFace">The face reference to plane of a connector.</param>
        /// <param name="edge">The edge of electrical connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement NewElectricalConnector(ElectricalSystemType electricalSystemType, Reference planarFace, Edge edge);

        /// <summary>
        /// Creates a new pipe connector with a supplied face, edge and pipe system identifier.
        /// </summary>
        /// <param name="pipeSystemType">The pipe system type.</param>
        /// <param name="planarFace">The face reference to plane of a connector.</param>
        /// <param name="edge">The edge of pipe connector.</param>
        /// <returns>The new connector element.</returns>
        ConnectorElement NewPipeConnector(PipeSystemType pipeSystemType, Reference planarFace, Edge edge);

        /// <summary>
        /// Create a new FilteredElementCollector.
        /// </summary>
        /// <returns>The instance of the filtered element collector.</returns>
        FilteredElementCollector NewFilteredElementCollector();

        /// <summary>
        /// Create a new instance of a Line.
        /// </summary>
        /// <param name="endpoint1">The first endpoint.</param>
        /// <param name="endpoint2">The second endpoint.</param>
        /// <returns>The instance of a line.</returns>
        Line NewLineBound(XYZ endpoint1, XYZ endpoint2);

        /// <summary>
        /// Creates filter options.
        /// </summary>
        /// <returns>The filter options.</returns>
        Options NewOptions();

        /// <summary>
        /// Creates a new plane based on the normal direction and an origin in UCS (Unified Coordinate System).
        /// </summary>
        /// <param name="normal">Plane normal.</param>
        /// <param name="origin">Plane origin.</param>
        /// <returns>The plane instance with specified origin and normal.</returns>
        Plane NewPlane(XYZ normal, XYZ origin);

        /// <summary>
        /// Creates a reference array. 
        /// </summary>
        /// <returns>The new ReferenceArray.</returns>
        ReferenceArray NewReferenceArray();

        /// <summary>
        /// Creates a new ModelCurve.
        /// </summary>
        /// <param name="geometryCurve">
        /// The geometry Curve to be used to create a new model curve.
        /// If any point in the curve is not on the sketch plane, this method will move the curve automatically to the sketch plane.
        /// </param>
        /// <param name="sketchPlane">The sketch plane in which the curve lies.</param>
        /// <returns>The instance of the model curve.</returns>
        ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane);

        /// <summary>
        /// Create a new reference curve in the current editing family document.
        /// </summary>
        /// <param name="geometryCurve">
        /// The geometry Curve to be used to create a new reference curve. The model shape must be created through reference curve and provide rich dimensional constraints for all modifications.
        /// </param>
        /// <param name="sketchPlane">The sketch plane in which the curve lies.</param>
        /// <returns>The instance of the reference curve.</returns>
        ModelCurve NewReferenceCurve(Curve geometryCurve, SketchPlane sketchPlane);

        /// <summary>
        /// Creates a new ReferencePoint.
        /// </summary>
        /// <param name="xyz">The xyz coordinates of the reference point.</param>
        /// <returns>The new ReferencePoint.</returns>
        ReferencePoint NewReferencePoint(XYZ xyz);

        /// <summary>
        /// Create a new reference plane. This plane can be watched by other reference planes in the view.
        /// </summary>
        /// <param name="bubbleEnd">The bubble end specifies the location of a text bubble that controls the label of the reference plane..</param>
        /// <param name="freeEnd">The free end specifies the other end of a reference plane besides the bubble end.</param>
        /// <param name="cutVec">The cut vector perpendicular to reference plane.</param>
        /// <param name="view">The view in which the reference plane will be visible.</param>
        /// <returns>The new reference plane instance.</returns>
        ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View view);

        /// <summary>
        /// Create a new reference plane. This plane can be watched by other reference planes in the view.
        /// </summary>
        /// <param name="bubbleEnd">The bubble end specifies the location of a text bubble that controls the label of the reference plane..</param>
        /// <param name="freeEnd">The free end specifies the other end of a reference plane besides the bubble end.</param>
        /// <param name="thirdPt">The point inside reference plane used to specify the visual width of the plane.</param>
        /// <param name="revitPlaneNormal">The normal to the reference plane.</param>
        /// <param name="view">The view in which the reference plane will be visible.</param>
        /// <returns>The new reference plane instance.</returns>
        ReferencePlane NewReferencePlaneByPoints(XYZ bubbleEnd, XYZ freeEnd, XYZ thirdPt, XYZ revitPlaneNormal, View view);

        /// <summary>
        /// Creates a solid or a void form by revolving a profile around an axis.
        /// </summary>
        /// <param name="sketchPlane">The sketch plane where the profile lies.</param>
        /// <param name="profile">The planar sketch profile.</param>
        /// <param name="axis">The axis around which the profile will be revolved.</param>
        /// <param name="startAngle">The start angle.</param>
        /// <param name="endAngle">The End angle.</param>
        /// <param name="isSolid">Specifies "solid" or "void" form.<br/>Set "true" for a new solid revolution form.</param>
        /// <returns>The Revolution or null.</returns>
        Revolution NewRevolution(SketchPlane sketchPlane, CurveArrArray profile, Line axis, double startAngle, double endAngle, bool isSolid);

        /// <summary>
        /// Creates a new SketchPlane and inserts it into the document.
        /// </summary>
        /// <param name="plane">The plane of SketchPlane to be created.</param>
        /// <returns>The new SketchPlane.</returns>
        SketchPlane NewSketchPlane(Plane plane);

        /// <summary>
        /// Creates a new SketchPlane and inserts it into the document.
        /// </summary>
        /// <param name="planarFace">The PlanarFace of SketchPlane to be created.</param>
        /// <returns>The new SketchPlane.</returns>
        SketchPlane NewSketchPlane(PlanarFace planarFace);

        /// <summary>
        /// Creates a new SketchPlane and inserts it into the document.
        /// </summary>
        /// <param name="referencePlaneId">The Id of the ReferencePlane to define new SketchPlane.</param>
        /// <returns>The new SketchPlane.</returns>
        SketchPlane NewSketchPlane(ElementId referencePlaneId);

        /// <summary>
        /// Creates a new sweep and inserts it into the document.
        /// </summary>
        /// <param name="path">
        /// The 3-dimensional path along which the profile will be swept. The path can be either open or closed.<br/>
        /// The profile is always swept along the whole path. The path curves cannot intersect each other.
        /// </param>
        /// <param name="profile">The 2-dimensional profile which is swept along the path to form the solid.</param>
        /// <param name="profileLocationCurveIndex">The index of the selected path curve.</param>
        /// <param name="profileLocation">The location where the profile can be placed in relation to the selected path curve.</param>
        /// <param name="isSolid">Set to true when creating a solid sweep, or false if creating a void.</param>
        /// <returns>The new Sweep.</returns>
        Sweep NewSweep(ReferenceArray path, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profileLocation, bool isSolid);

        /// <summary>
        /// Creates a new SweepForm.
        /// </summary>
        /// <param name="path">The reference array which defines the path.</param>
        /// <param name="profile">The Sub-array of References which are used to form this profile.</param>
        /// <param name="isSolid">Set to True when creating a solid sweep, or False if creating a void.</param>
        /// <returns>The new SweepForm.</returns>
        Form NewSweepForm(ReferenceArray path, ReferenceArrayArray profile, bool isSolid);

        /// <summary>
        /// Creates a new sweep profile, based input curveloop.
        /// </summary>
        /// <param name="curArrArr">The curveloop to defines a closed profile.</param>
        /// <returns>The new sweep profile.</returns>
        SweepProfile NewSweepProfile(CurveArrArray curArrArr);

        /// <summary>
        /// Creates a new loft form.
        /// </summary>
        /// <param name="profiles">The profiles to create.</param>
        /// <param name="isSolid">Set to True when creating a solid loft, or False if creating a void.</param>
        /// <returns>The new loft form.</returns>
        Form NewLoft(ReferenceArrayArray profiles, bool isSolid);

        /// <summary>
        /// Create a new geometry transformation.
        /// </summary>
        /// <returns>The identity transform.</returns>
        Transform NewTransform();

        /// <summary>
        /// Creates a new instance of an XYZ object.
        /// </summary>
        /// <param name="x">X parameter.</param>
        /// <param name="y">Y parameter.</param>
        /// <param name="z">Z parameter.</param>
        /// <returns>The XYZ object.</returns>
        XYZ NewXYZ(double x, double y, double z);

        /// <summary>
        /// Create a new 3D view with a direction of sight that is toward the upper-left-front corner of the model.
        /// </summary>
        /// <param name="viewFamilyTypeId">The view family type that defines the default appearance and behavior of an individual view.</param>
        /// <returns>The instance of an isometric view.</returns>
        View3D CreateIsometric(ElementId viewFamilyTypeId);

        /// <summary>
        /// Creates a Options.
        /// </summary>
        /// <returns>The Options.</returns>
        Options NewGeometryOptions();
        #endregion
    }
}
