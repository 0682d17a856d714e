// Stand-in for the Revit host's API (Autodesk.Revit.DB), which these machines lack: a document
// holds its elements in memory, and SaveAs and Export write them as a plain text listing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    public enum DisplayUnit
    {
        METRIC,
        IMPERIAL
    }

    public enum UnitSystem
    {
        Metric,
        Imperial
    }

    public enum DecimalSymbol
    {
        Dot,
        Comma
    }

    public enum DigitGroupingAmount
    {
        Three,
        Two
    }

    public enum DigitGroupingSymbol
    {
        Comma,
        Dot,
        Space,
        Apostrophe,
        Tick
    }

    public enum IFCVersion
    {
        Default,
        IFC2x2,
        IFC2x3,
        IFC2x3CV2,
        IFC4,
        IFC4RV,
        IFC4DTV
    }

    public class Units
    {
        public Units(UnitSystem unitSystem)
        {
            UnitSystem = unitSystem;
        }

        internal UnitSystem UnitSystem { get; }

        public DecimalSymbol DecimalSymbol { get; set; }

        public DigitGroupingAmount DigitGroupingAmount { get; set; }

        public DigitGroupingSymbol DigitGroupingSymbol { get; set; }
    }

    public class SaveAsOptions
    {
        public ElementId PreviewViewId { get; set; }
    }

    public class IFCExportOptions
    {
        public IFCVersion FileVersion { get; set; }
    }

    public class DWGImportOptions
    {
        public bool AutoCorrectAlmostVHLines { get; set; }
    }

    public class CopyPasteOptions
    {
    }

    /// <summary>
    /// Start, Commit and Dispose do nothing in this stub, so a document can be changed with no
    /// started transaction. Revit throws when a document is modified outside one, and it rolls back
    /// a started transaction that is disposed without Commit.
    /// </summary>
    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name)
        {
        }

        public void Start()
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A template file: lines "units Metric|Imperial", "decimal Dot|Comma" and, for a family,
    /// "builtin &lt;number&gt; &lt;storage type&gt; &lt;name&gt;" for each built-in family parameter.
    /// </summary>
    internal class Template
    {
        internal Template(string fileName, string[] lines)
        {
            FileName = Path.GetFileName(fileName);
            foreach (string[] words in lines.Select(line => line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)))
            {
                if (words.Length == 2 && words[0] == "units")
                    UnitSystem = Enum.Parse<UnitSystem>(words[1]);
                else if (words.Length == 2 && words[0] == "decimal")
                    DecimalSymbol = Enum.Parse<DecimalSymbol>(words[1]);
                else if (words.Length == 4 && words[0] == "builtin")
                    BuiltIns.Add(new FamilyParameter(words[3], GroupTypeId.IdentityData, new ForgeTypeId(words[2], Enum.Parse<StorageType>(words[2])), false)
                    {
                        BuiltInParameter = (BuiltInParameter)int.Parse(words[1], CultureInfo.InvariantCulture)
                    });
            }
        }

        internal string FileName { get; }

        internal UnitSystem UnitSystem { get; }

        internal DecimalSymbol DecimalSymbol { get; }

        internal List<FamilyParameter> BuiltIns { get; } = new List<FamilyParameter>();
    }

    public class Document
    {
        private readonly Template _template;
        private Units _units;
        private int _lastId;

        internal Document(Application application, Template template, bool isFamilyDocument)
        {
            Application = application;
            _template = template;
            _units = new Units(template.UnitSystem) { DecimalSymbol = template.DecimalSymbol };
            Create = new Creation.Document(this);
            Settings = new Settings();
            Title = isFamilyDocument ? "Family1" : "Project1";
            if (isFamilyDocument)
            {
                FamilyCreate = new Creation.FamilyItemFactory(this);
                FamilyManager = new FamilyManager(template.BuiltIns);
                OwnerFamily = Add(new Family { Name = Title, FamilyCategory = Settings.Categories[BuiltInCategory.OST_GenericModel] });
            }
            Add(new View3D { Name = "{3D}", ViewType = ViewType.ThreeD });
            Add(new View { Name = "Ref. Level", ViewType = ViewType.FloorPlan });
            Add(new ViewFamilyType { Name = "3D View", ViewFamily = ViewFamily.ThreeDimensional });
        }

        internal List<Element> Elements { get; } = new List<Element>();

        public Application Application { get; }

        public string Title { get; private set; }

        public bool IsFamilyDocument => FamilyManager != null;

        public FamilyManager FamilyManager { get; }

        public Creation.FamilyItemFactory FamilyCreate { get; }

        public Creation.Document Create { get; }

        public Settings Settings { get; }

        public Family OwnerFamily { get; }

        public DisplayUnit DisplayUnitSystem => _units.UnitSystem == UnitSystem.Imperial ? DisplayUnit.IMPERIAL : DisplayUnit.METRIC;

        internal T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(++_lastId);
            element.Document = this;
            Elements.Add(element);
            return element;
        }

        public Units GetUnits()
        {
            return _units;
        }

        public void SetUnits(Units units)
        {
            _units = units;
        }

        public Element GetElement(ElementId id)
        {
            return Elements.FirstOrDefault(element => element.Id == id);
        }

        public Element GetElement(Reference reference)
        {
            return GetElement(reference.ElementId);
        }

        /// <summary>
        /// This stub removes only the element with this id and returns that id even when nothing
        /// matched. Revit also deletes the elements that depend on it and returns all the deleted
        /// ids.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            Elements.RemoveAll(element => element.Id == id);
            return new List<ElementId> { id };
        }

        /// <summary>
        /// The options and view are ignored and no geometry is read. The import instance records
        /// only the file name, with an identity transform, whereas Revit brings the DWG geometry
        /// into the view.
        /// </summary>
        public bool Import(string file, DWGImportOptions options, View view, out ElementId elementId)
        {
            if (!File.Exists(file))
                throw new Exceptions.ArgumentException("The file to import does not exist: " + file);
            elementId = Add(new ImportInstance { FileName = Path.GetFileName(file), Transform = Transform.Identity }).Id;
            return true;
        }

        public CombinableElement CombineElements(CombinableElementArray members)
        {
            return Add(new CombinableElement());
        }

        /// <summary>
        /// Does nothing in this stub; Revit paints the face with the material.
        /// </summary>
        public void Paint(ElementId elementId, Face face, ElementId materialId)
        {
        }

        /// <summary>
        /// Loads this family into a project, with one family symbol for each family type.
        /// </summary>
        public Family LoadFamily(Document project)
        {
            var family = project.Add(new Family { Name = Title, FamilyCategory = OwnerFamily.FamilyCategory });
            foreach (FamilyType type in FamilyManager.Types)
                family.SymbolIds.Add(project.Add(new FamilySymbol { Name = type.Name, Family = family }).Id);
            return family;
        }

        public void SaveAs(string fileName)
        {
            SaveAs(fileName, new SaveAsOptions());
        }

        /// <summary>
        /// Writes the plain text listing rather than a Revit file. The options serve only to add a
        /// line naming the preview view.
        /// </summary>
        public void SaveAs(string fileName, SaveAsOptions options)
        {
            var lines = Listing();
            if (options.PreviewViewId != null)
                lines.Add("preview view: " + Describe(GetElement(options.PreviewViewId)));
            File.WriteAllLines(fileName, lines);
            Title = Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// Writes the text listing headed by a version line rather than IFC data as Revit does. An
        /// IOException is reported as false.
        /// </summary>
        public bool Export(string folder, string name, IFCExportOptions options)
        {
            var lines = Listing();
            lines.Insert(0, "IFC version: " + options.FileVersion);
            try
            {
                File.WriteAllLines(Path.Combine(folder, name), lines);
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing in this stub and always returns true; Revit closes the document, after
        /// which it can no longer be used.
        /// </summary>
        public bool Close(bool saveModified)
        {
            return true;
        }

        private List<string> Listing()
        {
            var lines = new List<string>
            {
                "template: " + _template.FileName,
                "units: " + _units.UnitSystem + ", decimal symbol " + _units.DecimalSymbol
            };
            if (IsFamilyDocument)
            {
                lines.Add("category: " + OwnerFamily.FamilyCategory.BuiltInCategory + ", OmniClass " + OwnerFamily.get_Parameter(BuiltInParameter.FAMILY_HOST_CONCEPT_OMNICLASS_NUMBER).AsString());
                lines.AddRange(FamilyManager.Types.Select(type => "family type: " + type.Name));
                lines.AddRange(FamilyManager.Parameters.Select(parameter => parameter.Describe()));
            }
            foreach (Element element in Elements)
            {
                lines.Add(Describe(element));
                lines.AddRange(element.Parameters.Values.Where(parameter => parameter.IsSet || parameter.AssociatedFamilyParameter != null).Select(parameter => "  " + parameter.Describe()));
            }
            return lines;
        }

        internal static string Describe(Element element)
        {
            string details = element.Describe();
            return "element " + element.Id.IntegerValue + ": " + element.GetType().Name + (details == null ? "" : ", " + details);
        }

        internal static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "-";
                case double number:
                    return (Math.Abs(number) < 1e-9 ? 0 : number).ToString("0.######", CultureInfo.InvariantCulture);
                case ElementId id:
                    return "element " + id.IntegerValue;
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
