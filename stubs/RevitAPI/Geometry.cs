// Stand-in for the Revit host's API (Autodesk.Revit.DB), which these machines lack: points and
// vectors, transforms, planes, curves, faces and references, with real math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Imitates Revit's geometry types with working vector, transform and plane math, while arcs,
    /// lines and faces carry only the values that the other stub files read.
    /// </summary>
    public enum ProfilePlaneLocation
    {
        Start,
        Middle,
        End
    }

    public class XYZ
    {
        public static readonly XYZ Zero = new XYZ(0, 0, 0);
        public static readonly XYZ BasisX = new XYZ(1, 0, 0);
        public static readonly XYZ BasisY = new XYZ(0, 1, 0);
        public static readonly XYZ BasisZ = new XYZ(0, 0, 1);

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public XYZ Add(XYZ source)
        {
            return new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        }

        public XYZ Subtract(XYZ source)
        {
            return new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        }

        public XYZ Negate()
        {
            return Multiply(-1);
        }

        public XYZ Multiply(double value)
        {
            return new XYZ(X * value, Y * value, Z * value);
        }

        public double DotProduct(XYZ source)
        {
            return X * source.X + Y * source.Y + Z * source.Z;
        }

        public XYZ CrossProduct(XYZ source)
        {
            return new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        }

        public double GetLength()
        {
            return Math.Sqrt(DotProduct(this));
        }

        public XYZ Normalize()
        {
            double length = GetLength();
            return length == 0 ? this : Multiply(1 / length);
        }

        public bool IsZeroLength()
        {
            return GetLength() < 1e-9;
        }

        public bool IsAlmostEqualTo(XYZ source)
        {
            return Subtract(source).IsZeroLength();
        }

        public double AngleTo(XYZ source)
        {
            return Math.Acos(Math.Clamp(Normalize().DotProduct(source.Normalize()), -1, 1));
        }

        public override string ToString()
        {
            return "(" + Document.Format(X) + ", " + Document.Format(Y) + ", " + Document.Format(Z) + ")";
        }
    }

    public class Transform
    {
        public Transform(Transform source)
        {
            BasisX = source.BasisX;
            BasisY = source.BasisY;
            BasisZ = source.BasisZ;
            Origin = source.Origin;
        }

        private Transform(XYZ basisX, XYZ basisY, XYZ basisZ, XYZ origin)
        {
            BasisX = basisX;
            BasisY = basisY;
            BasisZ = basisZ;
            Origin = origin;
        }

        public static Transform Identity => new Transform(XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ, XYZ.Zero);

        public XYZ BasisX { get; set; }

        public XYZ BasisY { get; set; }

        public XYZ BasisZ { get; set; }

        public XYZ Origin { get; set; }

        /// <summary>
        /// The rotation by the angle about the axis through the point, counter-clockwise when
        /// looking down the axis.
        /// </summary>
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ point)
        {
            XYZ unitAxis = axis.Normalize();
            XYZ Rotate(XYZ v) => v.Multiply(Math.Cos(angle)).Add(unitAxis.CrossProduct(v).Multiply(Math.Sin(angle)))
                .Add(unitAxis.Multiply(unitAxis.DotProduct(v) * (1 - Math.Cos(angle))));
            return new Transform(Rotate(XYZ.BasisX), Rotate(XYZ.BasisY), Rotate(XYZ.BasisZ), point.Subtract(Rotate(point)));
        }

        public XYZ OfVector(XYZ vector)
        {
            return BasisX.Multiply(vector.X).Add(BasisY.Multiply(vector.Y)).Add(BasisZ.Multiply(vector.Z));
        }

        public XYZ OfPoint(XYZ point)
        {
            return Origin.Add(OfVector(point));
        }

        public Transform Multiply(Transform right)
        {
            return new Transform(OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ), OfPoint(right.Origin));
        }
    }

    public class Plane
    {
        private Plane(XYZ normal, XYZ origin, XYZ xVec)
        {
            Normal = normal;
            Origin = origin;
            XVec = xVec;
            YVec = normal.CrossProduct(xVec);
        }

        public XYZ Normal { get; }

        public XYZ Origin { get; }

        public XYZ XVec { get; }

        public XYZ YVec { get; }

        /// <summary>
        /// The plane's x axis is the global Z axis crossed with the normal, or the global X axis
        /// where the normal is parallel to Z.
        /// </summary>
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ unitNormal = normal.Normalize();
            XYZ xVec = XYZ.BasisZ.CrossProduct(unitNormal);
            return new Plane(unitNormal, origin, xVec.IsZeroLength() ? XYZ.BasisX : xVec.Normalize());
        }
    }

    public abstract class GeometryObject
    {
    }

    public abstract class Curve : GeometryObject
    {
    }

    public class Arc : Curve
    {
        public XYZ Center { get; private set; }

        /// <summary>
        /// The radius and angles are ignored; the arc keeps only the plane origin as its centre.
        /// </summary>
        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle)
        {
            return new Arc { Center = plane.Origin };
        }

        /// <summary>
        /// Gives an arc with no centre, so its Center is null; Revit computes the arc through the
        /// three points.
        /// </summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            return new Arc();
        }
    }

    public class Line : Curve
    {
        public XYZ Origin { get; private set; }

        public XYZ Direction { get; private set; }

        /// <summary>
        /// Keeps only the start point and the unit direction, with no check on length; Revit throws
        /// for endpoints that are too close together.
        /// </summary>
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            return new Line { Origin = endpoint1, Direction = endpoint2.Subtract(endpoint1).Normalize() };
        }
    }

    public class Edge : GeometryObject
    {
    }

    public class Face : GeometryObject
    {
        public Reference Reference { get; protected set; }
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(ElementId elementId, XYZ origin, XYZ faceNormal, XYZ xVector)
        {
            Origin = origin;
            FaceNormal = faceNormal;
            XVector = xVector;
            Reference = new Reference(elementId, this);
        }

        public XYZ Origin { get; }

        public XYZ FaceNormal { get; }

        public XYZ XVector { get; }
    }

    public class Solid : GeometryObject
    {
        public FaceArray Faces { get; } = new FaceArray();
    }

    public class Reference
    {
        internal Reference(ElementId elementId, GeometryObject geometryObject)
        {
            ElementId = elementId;
            GeometryObject = geometryObject;
        }

        public ElementId ElementId { get; }

        internal GeometryObject GeometryObject { get; }
    }

    public class Options
    {
        public bool ComputeReferences { get; set; }

        public bool IncludeNonVisibleObjects { get; set; }
    }

    public class GeometryElement : IEnumerable<GeometryObject>
    {
        internal List<GeometryObject> Objects { get; } = new List<GeometryObject>();

        public IEnumerator<GeometryObject> GetEnumerator()
        {
            return Objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The array types: items appended in order and enumerated in that order.
    /// </summary>
    public class ItemArray<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Size => _items.Count;

        public T this[int index] => _items[index];

        public void Append(T item)
        {
            _items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FaceArray : ItemArray<Face>
    {
    }

    public class CurveArray : ItemArray<Curve>
    {
    }

    public class CurveArrArray : ItemArray<CurveArray>
    {
    }

    public class ReferenceArray : ItemArray<Reference>
    {
    }

    public class ReferenceArrayArray : ItemArray<ReferenceArray>
    {
    }

    public class SweepProfile
    {
    }

    public class Sketch : Element
    {
    }

    public class Path3d : Element
    {
    }
}
