// Stand-in for the Revit host's API (Autodesk.Revit.DB), which these machines lack: elements with
// their parameters, categories, families, views, the element collector and element transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Imitates Revit's elements, parameters, categories, families, views, element collector and
    /// transform utilities, keeping only the state that the other stub files and their callers read
    /// back.
    /// </summary>
    public enum BuiltInParameter
    {
        INVALID,
        FAMILY_HOST_CONCEPT_OMNICLASS_NUMBER,
        IDS_REVIT_PARAM_VIEW_VISIBILITY_CATS,
        CONNECTOR_DIAMETER,
        CONNECTOR_HEIGHT,
        CONNECTOR_WIDTH,
        RBS_CONNECTOR_DESCRIPTION,
        RBS_DUCT_FLOW_CONFIGURATION_PARAM,
        RBS_DUCT_FLOW_DIRECTION_PARAM,
        RBS_DUCT_FLOW_PARAM,
        RBS_DUCT_LOSS_COEF_PARAM,
        RBS_DUCT_LOSS_METHOD_PARAM,
        RBS_DUCT_LOSS_PRESS_DROP_PARAM,
        RBS_DUCT_SYSTEM_FLOW_FACTOR,
        RBS_ELEC_APPARENT_LOAD,
        RBS_ELEC_APPARENT_LOAD_PHASEA,
        RBS_ELEC_APPARENT_LOAD_PHASEB,
        RBS_ELEC_APPARENT_LOAD_PHASEC,
        RBS_ELEC_HAS_MOTOR,
        RBS_ELEC_LOAD_CLASSIFICATION_PARAM,
        RBS_ELEC_NUMBER_OF_POLES,
        RBS_ELEC_POWER_FACTOR,
        RBS_ELEC_POWER_FACTOR_STATE,
        RBS_ELEC_VOLTAGE,
        RBS_PIPE_FLOW_CONFIGURATION_PARAM,
        RBS_PIPE_FLOW_DIRECTION_PARAM,
        RBS_PIPE_FLOW_FIXTURE_UNITS_PARAM,
        RBS_PIPE_FLOW_PARAM,
        RBS_PIPE_LOSS_COEF_PARAM,
        RBS_PIPE_LOSS_METHOD_PARAM,
        RBS_PIPE_LOSS_PRESS_DROP_PARAM,
        RBS_PIPE_SLOPE_ADJUSTMENT_PARAM
    }

    public enum BuiltInCategory
    {
        INVALID,
        OST_Casework,
        OST_CommunicationDevices,
        OST_DataDevices,
        OST_Doors,
        OST_DuctAccessory,
        OST_DuctTerminal,
        OST_ElectricalEquipment,
        OST_ElectricalFixtures,
        OST_FireAlarmDevices,
        OST_Furniture,
        OST_FurnitureSystems,
        OST_GenericModel,
        OST_LightingDevices,
        OST_LightingFixtures,
        OST_MechanicalEquipment,
        OST_NurseCallDevices,
        OST_PipeAccessory,
        OST_PipeFitting,
        OST_Planting,
        OST_PlumbingFixtures,
        OST_SecurityDevices,
        OST_Site,
        OST_SpecialityEquipment,
        OST_StairsRailing,
        OST_StructuralColumns,
        OST_StructuralConnections,
        OST_StructuralFoundation,
        OST_StructuralFraming,
        OST_StructuralStiffener,
        OST_TelephoneDevices,
        OST_Windows
    }

    public enum ViewVisibility
    {
        ViewVisibility_Show,
        ViewVisibility_Ignore
    }

    public enum ViewType
    {
        Undefined,
        FloorPlan,
        ThreeD
    }

    public enum ViewFamily
    {
        Invalid,
        FloorPlan,
        ThreeDimensional
    }

    public enum DisplayStyle
    {
        Undefined,
        Wireframe,
        HLR,
        Shading,
        Realistic
    }

    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1);

        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public int IntegerValue { get; }

        public bool Equals(ElementId other)
        {
            return other is not null && other.IntegerValue == IntegerValue;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ElementId);
        }

        public override int GetHashCode()
        {
            return IntegerValue;
        }

        public static bool operator ==(ElementId left, ElementId right)
        {
            return left is null ? right is null : left.Equals(right);
        }

        public static bool operator !=(ElementId left, ElementId right)
        {
            return !(left == right);
        }
    }

    public class Element
    {
        public ElementId Id { get; internal set; }

        public Document Document { get; internal set; }

        public virtual string Name { get; set; }

        internal Dictionary<BuiltInParameter, Parameter> Parameters { get; private set; } = new Dictionary<BuiltInParameter, Parameter>();

        /// <summary>
        /// A parameter the element lacks is made and stored on request, unlike Revit, which gives
        /// null for a parameter the element does not have.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter builtInParameter)
        {
            if (!Parameters.TryGetValue(builtInParameter, out Parameter parameter))
                Parameters.Add(builtInParameter, parameter = new Parameter(this, builtInParameter));
            return parameter;
        }

        public virtual GeometryElement get_Geometry(Options options)
        {
            return new GeometryElement();
        }

        /// <summary>
        /// The element's details in a document's listing, after its kind and id.
        /// </summary>
        internal virtual string Describe()
        {
            return Name == null ? null : "\"" + Name + "\"";
        }

        internal virtual Element CopyTransformed(Transform transform)
        {
            var copy = (Element)MemberwiseClone();
            copy.Parameters = new Dictionary<BuiltInParameter, Parameter>();
            return copy;
        }
    }

    public class Parameter
    {
        internal Parameter(Element element, BuiltInParameter builtInParameter)
        {
            Element = element;
            BuiltInParameter = builtInParameter;
        }

        internal Element Element { get; }

        internal BuiltInParameter BuiltInParameter { get; }

        internal object Value { get; private set; }

        internal bool IsSet { get; private set; }

        internal FamilyParameter AssociatedFamilyParameter { get; set; }

        /// <summary>
        /// Each Set overload keeps the value whatever its type and always returns true; Revit
        /// returns false when a value cannot be set.
        /// </summary>
        public bool Set(string value)
        {
            return Keep(value);
        }

        public bool Set(int value)
        {
            return Keep(value);
        }

        public bool Set(double value)
        {
            return Keep(value);
        }

        public bool Set(ElementId value)
        {
            return Keep(value);
        }

        public bool SetValueString(string valueString)
        {
            return Keep(CheckValueString(valueString));
        }

        public string AsString()
        {
            return Value as string;
        }

        /// <summary>
        /// A value string is a number, optionally followed by its unit.
        /// </summary>
        internal static string CheckValueString(string valueString)
        {
            if (valueString == null || !Regex.IsMatch(valueString, @"^\s*[-+]?(\d|[.,]\d)"))
                throw new Exceptions.ArgumentException("The value string is not a number: " + valueString);
            return valueString;
        }

        internal string Describe()
        {
            return "parameter " + BuiltInParameter + " = " + Document.Format(Value)
                + (AssociatedFamilyParameter == null ? "" : ", associated with family parameter " + AssociatedFamilyParameter.Name);
        }

        private bool Keep(object value)
        {
            Value = value;
            IsSet = true;
            return true;
        }
    }

    public class Category
    {
        internal Category(BuiltInCategory builtInCategory)
        {
            BuiltInCategory = builtInCategory;
        }

        public BuiltInCategory BuiltInCategory { get; }
    }

    public class Categories
    {
        private readonly Dictionary<BuiltInCategory, Category> _categories = new Dictionary<BuiltInCategory, Category>();

        public Category this[BuiltInCategory builtInCategory]
        {
            get
            {
                if (!_categories.TryGetValue(builtInCategory, out Category category))
                    _categories.Add(builtInCategory, category = new Category(builtInCategory));
                return category;
            }
        }
    }

    public class Settings
    {
        public Categories Categories { get; } = new Categories();
    }

    public class Family : Element
    {
        public Category FamilyCategory { get; set; }

        internal HashSet<ElementId> SymbolIds { get; } = new HashSet<ElementId>();

        public ISet<ElementId> GetFamilySymbolIds()
        {
            return SymbolIds;
        }
    }

    public class FamilySymbol : Element
    {
        public Family Family { get; internal set; }

        public bool IsActive { get; private set; }

        public void Activate()
        {
            IsActive = true;
        }
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; internal set; }

        internal XYZ Location { get; set; }

        internal override string Describe()
        {
            return "family " + Symbol.Family.Name + ", type " + Symbol.Name + ", location " + Location;
        }
    }

    public class ImportInstance : Element
    {
        internal string FileName { get; set; }

        internal Transform Transform { get; set; }

        internal override string Describe()
        {
            return "file " + FileName + ", origin " + Transform.Origin + ", basis x " + Transform.BasisX + ", basis y " + Transform.BasisY + ", basis z " + Transform.BasisZ;
        }

        internal override Element CopyTransformed(Transform transform)
        {
            return new ImportInstance { FileName = FileName, Transform = transform.Multiply(Transform) };
        }
    }

    public class View : Element
    {
        public ViewType ViewType { get; internal set; }

        public bool CanBePrinted => true;

        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.Wireframe;

        public bool CanModifyDisplayStyle()
        {
            return true;
        }

        internal override string Describe()
        {
            return "\"" + Name + "\", " + DisplayStyle;
        }
    }

    public class View3D : View
    {
        /// <summary>
        /// Ignores the view family type id, which Revit uses as the new view's type.
        /// </summary>
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            return document.Add(new View3D { Name = "{3D} Isometric", ViewType = ViewType.ThreeD });
        }
    }

    public class ViewFamilyType : Element
    {
        public ViewFamily ViewFamily { get; internal set; }
    }

    public class Material : Element
    {
    }

    public class AppearanceAssetElement : Element
    {
        public static AppearanceAssetElement GetAppearanceAssetElementByName(Document document, string name)
        {
            return document.Elements.OfType<AppearanceAssetElement>().FirstOrDefault(element => element.Name == name);
        }
    }

    public class Dimension : Element
    {
        public bool IsLocked { get; set; }

        public FamilyParameter FamilyLabel { get; set; }
    }

    public class ModelCurve : Element
    {
        /// <summary>
        /// Empty in this stub; Revit turns the model curve into a reference line.
        /// </summary>
        public void ChangeToReferenceLine()
        {
        }
    }

    public class ReferencePoint : Element
    {
    }

    public class ReferencePlane : Element
    {
        /// <summary>
        /// Normal and FreeEnd are fixed at the global Z axis and the origin here, whatever the
        /// plane; Revit reads them from the plane's geometry.
        /// </summary>
        public XYZ Normal { get; } = XYZ.BasisZ;

        public XYZ FreeEnd { get; } = XYZ.Zero;

        public Reference GetReference()
        {
            return new Reference(Id, null);
        }

        public Plane GetPlane()
        {
            return Plane.CreateByNormalAndOrigin(Normal, FreeEnd);
        }

        /// <summary>
        /// Empty in this stub; Revit flips the plane.
        /// </summary>
        public void Flip()
        {
        }
    }

    public class SketchPlane : Element
    {
        private Plane _plane;

        public static SketchPlane Create(Document document, Plane plane)
        {
            return document.Add(new SketchPlane { _plane = plane });
        }

        /// <summary>
        /// This overload and the next ignore their argument and give the XY plane through the
        /// origin; Revit builds the sketch plane from the given reference or reference plane.
        /// </summary>
        public static SketchPlane Create(Document document, Reference reference)
        {
            return document.Add(new SketchPlane { _plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero) });
        }

        public static SketchPlane Create(Document document, ElementId referencePlaneId)
        {
            return document.Add(new SketchPlane { _plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero) });
        }

        public Plane GetPlane()
        {
            return _plane;
        }
    }

    public class CombinableElement : Element
    {
    }

    public class CombinableElementArray : ItemArray<CombinableElement>
    {
    }

    /// <summary>
    /// A solid extruded from a profile on a sketch plane, between the start and end offsets along
    /// the plane's normal. Its geometry is one solid with a planar face for each cap.
    /// </summary>
    public class Extrusion : CombinableElement
    {
        internal CurveArrArray Profile { get; set; }

        internal SketchPlane SketchPlane { get; set; }

        public double StartOffset { get; set; }

        public double EndOffset { get; set; }

        /// <summary>
        /// Only the two cap faces are built, centred on the first profile curve's centre if it is
        /// an arc and on the plane origin otherwise; Revit's extrusion solid also has its side
        /// faces.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            Plane plane = SketchPlane.GetPlane();
            XYZ centre = Profile.First().First() is Arc arc ? arc.Center : plane.Origin;
            double top = Math.Max(StartOffset, EndOffset);
            double bottom = Math.Min(StartOffset, EndOffset);
            var solid = new Solid();
            solid.Faces.Append(new PlanarFace(Id, centre.Add(plane.Normal.Multiply(top)), plane.Normal, plane.XVec));
            solid.Faces.Append(new PlanarFace(Id, centre.Add(plane.Normal.Multiply(bottom)), plane.Normal.Negate(), plane.XVec));
            var geometry = new GeometryElement();
            geometry.Objects.Add(solid);
            return geometry;
        }
    }

    public class Form : CombinableElement
    {
    }

    public class Revolution : CombinableElement
    {
        public double StartAngle { get; set; }

        public double EndAngle { get; set; }
    }

    public class Sweep : CombinableElement
    {
    }

    /// <summary>
    /// Enumerates every element of the document unless OfClass narrows it; Revit throws when a
    /// collector with no filter applied is read.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private List<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            _elements = document.Elements.ToList();
        }

        public FilteredElementCollector OfClass(Type type)
        {
            _elements = _elements.Where(type.IsInstanceOfType).ToList();
            return this;
        }

        public IList<Element> ToElements()
        {
            return _elements.ToList();
        }

        public FilteredElementIterator GetElementIterator()
        {
            return new FilteredElementIterator(_elements);
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return _elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FilteredElementIterator
    {
        private readonly List<Element> _elements;
        private int _index;

        internal FilteredElementIterator(List<Element> elements)
        {
            _elements = elements;
        }

        public Element Current => IsDone() ? null : _elements[_index];

        public bool IsDone()
        {
            return _index >= _elements.Count;
        }

        public bool MoveNext()
        {
            _index++;
            return !IsDone();
        }
    }

    public static class ElementTransformUtils
    {
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            return elementsToCopy.Select(id => destinationDocument.Add(sourceDocument.GetElement(id).CopyTransformed(transform)).Id).ToList();
        }

        /// <summary>
        /// Only connector elements are rotated, by composing the rotation with their coordinate
        /// system; any other element is left as it was, whereas Revit rotates any element.
        /// </summary>
        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            if (document.GetElement(elementId) is ConnectorElement connector)
                connector.CoordinateSystem = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin).Multiply(connector.CoordinateSystem);
        }
    }
}
