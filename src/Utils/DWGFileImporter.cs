/*
 * Imports a DWG file into a Revit document through a 3D view and places it with a given transform.
 * ImportDWGFile checks the extension and opens one RevitTransaction. For family (RFA) targets it
 * first switches printable 2D views to hidden-line display, then picks or creates a 3D view with
 * GetAny3DView and hands it to ImportDWGToView3D. That method imports the file, copies the
 * imported element with the transform, and deletes the untransformed original. The view collectors
 * come from the injected factory, not from the revitDocument argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace InventorToRFA.Utils
{
    class DWGFileImporter
    {
        private readonly IRevitObjectFactory _revitObjectFactory;

        public DWGFileImporter(IRevitObjectFactory revitObjectFactory)
        {
            _revitObjectFactory = revitObjectFactory;
        }

        public bool ImportDWGFile(string dwgFilePath, Document revitDocument, Transform transform, bool isRFA)
        {
            var ext = System.IO.Path.GetExtension(dwgFilePath);
            // The comparison is case-insensitive, so "part.DWG" passes; any other extension
            // returns false before a transaction is opened.
            if (!string.Equals(ext, ".dwg", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            using (RevitTransaction rt = new RevitTransaction(revitDocument, "Import dwg file"))
            {
                if (isRFA)
                {
                    Patch2DViews(_revitObjectFactory);
                }

                View3D view3D = GetAny3DView(_revitObjectFactory, isRFA);
                if (view3D != null)
                {
                    ImportDWGToView3D(revitDocument, dwgFilePath, view3D, transform);
                }

                // The transaction is committed even when no 3D view was found, so the
                // display-style changes made by Patch2DViews are kept either way.
                rt.Commit();

                // True means a view was available for the import; it does not report whether
                // Import itself returned a valid element.
                return view3D != null;
            }
        }

        /// <summary>
        /// Sets hidden-line display on every view that is not 3D, can be printed and allows its
        /// display style to change; other views are left as they are.
        /// </summary>
        private static void Patch2DViews(IRevitObjectFactory revitObjectFactory)
        {
            FilteredElementCollector collector = revitObjectFactory.NewFilteredElementCollector();
            collector.OfClass(typeof(View));

            IList<Autodesk.Revit.DB.Element> data = collector.ToElements();
            foreach (View view in data)
            {
                if (view.ViewType != ViewType.ThreeD &&
                    view.CanBePrinted &&
                    view.CanModifyDisplayStyle())
                {
                    view.DisplayStyle = DisplayStyle.HLR;
                }
            }
        }

        /// <summary>
        /// For RFA targets this takes the first ThreeD view in collector order and may return null.
        /// Otherwise it needs a printable one and creates an isometric view when none exists.
        /// Whatever view is returned gets Realistic display if the view allows it.
        /// </summary>
        private View3D GetAny3DView(IRevitObjectFactory revitObjectFactory, bool isRFA)
        {
            View3D view = null;
            FilteredElementCollector collector = revitObjectFactory.NewFilteredElementCollector();
            collector.OfClass(typeof(View3D));
            IList<Autodesk.Revit.DB.Element> data = collector.ToElements();
            foreach (View3D temp in data)
            {
                if (temp.ViewType == ViewType.ThreeD)
                {
                    if (isRFA)
                    {
                        view = temp;
                        break;
                    }
                    else
                    {
                        if (temp.CanBePrinted)
                        {
                            view = temp;
                            break;
                        }
                    }
                }
            }
            if (!isRFA && view == null)
            {
                view = CreateISOView(revitObjectFactory);
            }
            if (view?.CanModifyDisplayStyle() == true)
            {
                view.DisplayStyle = DisplayStyle.Realistic;
            }
            return view;
        }

        /// <summary>
        /// Uses the first view family type of the three-dimensional family; First throws
        /// InvalidOperationException if the document has none.
        /// </summary>
        private static View3D CreateISOView(IRevitObjectFactory revitObjectFactory)
        {
            FilteredElementCollector collector = revitObjectFactory.NewFilteredElementCollector();
            collector = collector.OfClass(typeof(ViewFamilyType));
            IEnumerable<ViewFamilyType> vTypes = from elem in collector
                                                 let vtype = elem as ViewFamilyType
                                                 where vtype.ViewFamily == ViewFamily.ThreeDimensional
                                                 select vtype;
            ElementId elem_id = vTypes.First().Id;
            return revitObjectFactory.CreateIsometric(elem_id);
        }

        private void ImportDWGToView3D(Document revitDocument, string dwgFilePath,
                                        View3D view3D, Transform transform)
        {
            DWGImportOptions importOptions = new DWGImportOptions();
            importOptions.AutoCorrectAlmostVHLines = true;

            ElementId element_id;
            revitDocument.Import(dwgFilePath, importOptions, view3D, out element_id);
            // Import places the DWG without the transform, so copying it with the transform and
            // then deleting the original leaves only the placed copy. If Import gives
            // InvalidElementId, nothing is copied or deleted.
            if (element_id != ElementId.InvalidElementId)
            {
                List<ElementId> copy_ids = new List<ElementId> { element_id };
                CopyPasteOptions copy_opts = new CopyPasteOptions();
                ElementTransformUtils.CopyElements(revitDocument, copy_ids, revitDocument, transform, copy_opts);

                revitDocument.Delete(element_id);
            }
        }
    }
}
