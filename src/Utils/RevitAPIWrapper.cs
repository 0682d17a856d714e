/*
 * Static helpers around Revit API calls. They include thin pass-throughs for reference planes,
 * planar faces and plane creation, and a mapping from the program's IFC file version enum to
 * Revit's IFCVersion with a supported flag. There is also a table from property names to
 * BuiltInParameter values. No method keeps state between calls.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    class RevitAPIWrapper
    {
        /// <summary>
        /// This and the next three helpers return the Revit property or method result directly with
        /// no checks, so a null argument fails with NullReferenceException at the call.
        /// </summary>
        public static Reference ReferenceOfReferencePlane(ReferencePlane referencePlane)
        {
            return referencePlane.GetReference();
        }

        public static Plane PlaneOfReferencePlane(ReferencePlane referencePlane)
        {
            return referencePlane.GetPlane();
        }

        public static XYZ NormalOfPlanarFace(PlanarFace planarFace)
        {
            return planarFace.FaceNormal;
        }

        public static Plane CreatePlaneByNormalAndOrigin(Autodesk.Revit.Creation.Application creationApplication,
                                                         XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }

        /// <summary>
        /// Returns the mapped Revit version and whether it is supported. IFC4 and IFC4DTV map
        /// one-to-one and return true. IFC4RV maps to IFC4RV but returns false. Any other value
        /// becomes IFC2x3CV2 and returns true.
        /// </summary>
        public static bool IFCFileVersionSupport(DerivedSubstituteIFCExportSettings.IFCFileVersion ifcFileVersion,
                                                out IFCVersion revitIFCVersion)
        {
            bool isSupportedIfcFileVersion = true;
            // Every switch branch overwrites this, so IFCVersion.Default never reaches the caller.
            revitIFCVersion = IFCVersion.Default;
            switch (ifcFileVersion)
            {
                case DerivedSubstituteIFCExportSettings.IFCFileVersion.IFC4:
                    revitIFCVersion = IFCVersion.IFC4;
                    break;
                case DerivedSubstituteIFCExportSettings.IFCFileVersion.IFC4DTV:
                    revitIFCVersion = IFCVersion.IFC4DTV;
                    break;
                case DerivedSubstituteIFCExportSettings.IFCFileVersion.IFC4RV:
                    revitIFCVersion = IFCVersion.IFC4RV;
                    // The out value is still set here, so a caller that ignores the returned flag
                    // gets IFC4RV anyway.
                    isSupportedIfcFileVersion = false;
                    break;
                default:
                    revitIFCVersion = IFCVersion.IFC2x3CV2;
                    break;
            }
            return isSupportedIfcFileVersion;
        }

        /// <summary>
        /// Builds a new dictionary on each call, so a caller may change its copy without affecting
        /// other callers. Keys use the default case-sensitive string comparison, so "Cost" matches
        /// only with its capital C and "apparent_load_phaseA" only with its capital A. Values are
        /// integers cast directly to BuiltInParameter.
        /// </summary>
        public static Dictionary<string, BuiltInParameter> GetPropertyNameToBuiltInParameterMap()
        {
            Dictionary<string, BuiltInParameter> propertyBuiltInParameterMap = new Dictionary<string, BuiltInParameter> {
                {"description", (BuiltInParameter)(-1010103)},
                {"manufacturer", (BuiltInParameter)(-1010108)},
                {"model", (BuiltInParameter)(-1010109)},
                {"url", (BuiltInParameter)(-1010104)},
                {"Cost", (BuiltInParameter)(-1001205)},
                {"type_comments", (BuiltInParameter)(-1010105)},
                {"max_flow", (BuiltInParameter)(-1114123)},
                {"min_flow", (BuiltInParameter)(-1114122)},
                {"construction_type", (BuiltInParameter)(-1001207)},
                {"finish", (BuiltInParameter)(-1001208)},
                {"depth", (BuiltInParameter)(-1010003)},
                {"height", (BuiltInParameter)(-1001300)},
                {"width", (BuiltInParameter)(-1001301)},
                {"lining_thickness", (BuiltInParameter)(-1114118)},
                {"insulation_thickness", (BuiltInParameter)(-1114117)},
                {"short_circuit_rating", (BuiltInParameter)(-1140080)},
                {"panel_name", (BuiltInParameter)(-1140078)},
                {"mounting", (BuiltInParameter)(-1140081)},
                {"modifications", (BuiltInParameter)(-1140084)},
                {"max_num1_pole_breakers", (BuiltInParameter)(-1140079)},
                {"mains", (BuiltInParameter)(-1140082)},
                {"enclosure", (BuiltInParameter)(-1140083)},
                {"distribution_system_types", (BuiltInParameter)(-1140064)},
                {"circuit_prefix_separator", (BuiltInParameter)(-1140086)},
                {"circuit_prefix", (BuiltInParameter)(-1140085)},
                {"apparent_load_phaseA", (BuiltInParameter)(-1140053)},
                {"apparent_load_phaseB", (BuiltInParameter)(-1140054)},
                {"apparent_load_phaseC", (BuiltInParameter)(-1140055)},
                {"circuit_namning", (BuiltInParameter)(-1140087)},  // yes, it is named without second 'i'
                {"voltage", (BuiltInParameter)(-1010401)},
                {"wattage", (BuiltInParameter)(-1010400)},
                {"vent_connection", (BuiltInParameter)(-1010707)},
                {"waste_connection", (BuiltInParameter)(-1010706)},
                {"cw_connection", (BuiltInParameter)(-1010705)},
                {"hw_connection", (BuiltInParameter)(-1010704)},
                {"wfu", (BuiltInParameter)(-1140252)},
                {"hwfu", (BuiltInParameter)(-1140251)},
                {"cwfu", (BuiltInParameter)(-1140250)},
                {"loss_method", (BuiltInParameter)(-1140234)},
                {"k_coefficient_table", (BuiltInParameter)(-1140233)},
                {"k_coefficient", (BuiltInParameter)(-1140232)},
                {"planting_height", (BuiltInParameter)(-1005193)},
                {"foundation_length", (BuiltInParameter)(-1001569)},
                {"foundation_width", (BuiltInParameter)(-1001568)},
                {"foundation_thickness", (BuiltInParameter)(-1001557)},
                {"fire_rating", (BuiltInParameter)(-1001206)}
            };

            return propertyBuiltInParameterMap;
        }
    }
}
