/*
 * Builds a tiny cylindrical extrusion at a given point and axis and returns its planar face whose
 * normal points along that axis, so connector creators have a face reference to attach to.
 * CreateBaseCylinder clamps the radius, applies the transform to the point and axis, and extrudes
 * a circle. It then searches the resulting solid's faces for the matching cap.
 */
using System;
using System.Collections.Generic;

namespace InventorToRFA.Utils
{
   internal class ConnectorExtrusion
    {
        /// <summary>
        /// The extrusion depth and the upper bound on the radius are both 0.01 in the document's
        /// internal length units.
        /// </summary>
        private const double ExtrusionHeight = 0.01;
        private const double MaxSize = 0.01;
        private readonly IRevitObjectFactory _revitObjectFactory;

        public ConnectorExtrusion(IRevitObjectFactory revitObjectFactory)
        {
            _revitObjectFactory = revitObjectFactory;
        }


        public Autodesk.Revit.DB.Face CreateBaseCylinder( double size, Autodesk.Revit.DB.XYZ direction,
            Autodesk.Revit.DB.XYZ point, Autodesk.Revit.DB.Transform transform)
        {

            // Non-positive sizes fall back to MaxSize and larger sizes are capped. For example, -1
            // gives 0.01, 0.5 gives 0.01, and 0.004 stays 0.004.
            size = size > 0 ? Math.Min(size, MaxSize) : MaxSize;


            Autodesk.Revit.DB.XYZ transformedDirection = transform.OfVector(direction);
            transformedDirection = transformedDirection.Normalize();

            Autodesk.Revit.DB.XYZ transformedPoint = transform.OfPoint(point);

            // The height is negative, so the circle is extruded from 0 to -0.01 relative to its
            // sketch plane.
            Autodesk.Revit.DB.Extrusion solid = CreateCylinder(size, -ExtrusionHeight, transformedDirection, transformedPoint);

            return FindBestFace(solid, transformedDirection);
        }

        private Autodesk.Revit.DB.Face FindBestFace(Autodesk.Revit.DB.Extrusion solid, Autodesk.Revit.DB.XYZ normal)
        {
            Autodesk.Revit.DB.Options options = _revitObjectFactory.NewGeometryOptions();
            // Computed references are required because the connector factories use the returned
            // face's Reference. Without this option the faces would not carry one.
            options.ComputeReferences = true;
            options.IncludeNonVisibleObjects = true;
            var planarFaces = new List<Autodesk.Revit.DB.PlanarFace>();

            Autodesk.Revit.DB.GeometryElement geomElement = solid.get_Geometry(options);

            foreach (Autodesk.Revit.DB.GeometryObject geomObject in geomElement)
            {
                var geomSolid = geomObject as Autodesk.Revit.DB.Solid;
                if (null == geomSolid)
                    continue;

                foreach (Autodesk.Revit.DB.Face face in geomSolid.Faces)
                {
                    if (!(face is Autodesk.Revit.DB.PlanarFace))
                        continue;

                    var planeFace = face as Autodesk.Revit.DB.PlanarFace;
                    Autodesk.Revit.DB.XYZ faceNormal = RevitAPIWrapper.NormalOfPlanarFace(planeFace);
                    // An angle below 1e-6 radians keeps only faces pointing the same way as the
                    // axis. The opposite cap, at an angle of pi, and the curved side face are
                    // skipped.
                    if (faceNormal.AngleTo(normal) < 1e-6)
                    {
                        planarFaces.Add(planeFace);
                    }
                }
            }

            // Returns null when no planar face matches; otherwise the first match in enumeration
            // order is returned.
            if (planarFaces.Count <= 0)
                return null;

            return planarFaces[0];
        }

        private Autodesk.Revit.DB.Extrusion CreateCylinder(double radius, double height, Autodesk.Revit.DB.XYZ normal,
            Autodesk.Revit.DB.XYZ origin)
        {
            Autodesk.Revit.DB.Plane plane = _revitObjectFactory.NewPlane(normal, origin);

            Autodesk.Revit.DB.CurveArrArray curveArrArray = new Autodesk.Revit.DB.CurveArrArray();
            Autodesk.Revit.DB.CurveArray curveArray = new Autodesk.Revit.DB.CurveArray();
            // The loop array is added to the outer array before the circle is appended, so the
            // profile ends up as one closed loop holding the single circle.
            curveArrArray.Append(curveArray);

            Autodesk.Revit.DB.Arc arc = _revitObjectFactory.NewCircle(plane, radius);
            curveArray.Append(arc);

            Autodesk.Revit.DB.SketchPlane sketchPlane = _revitObjectFactory.NewSketchPlane(plane);

            Autodesk.Revit.DB.Extrusion extrusion = _revitObjectFactory.NewExtrusion(sketchPlane, curveArrArray, 
                0,height, true);

            return extrusion;
        }
    }
}
