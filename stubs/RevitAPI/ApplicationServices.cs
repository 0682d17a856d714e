// Stand-in for the Revit host's API (Autodesk.Revit.ApplicationServices), which these machines
// lack: the application that opens family and project documents from their templates.
using System.IO;

using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType
    {
        Unknown,
        English_USA,
        German,
        Spanish,
        French,
        Italian,
        Dutch,
        Chinese_Simplified,
        Chinese_Traditional,
        Japanese,
        Korean,
        Russian,
        Czech,
        Polish,
        Hungarian,
        Brazilian_Portuguese,
        English_GB
    }

    public class Application
    {
        /// <summary>
        /// Makes the application for a language, with its family templates in the given folder; the
        /// project templates lie in the folder "Templates" beside it.
        /// </summary>
        public Application(LanguageType language, string familyTemplatePath)
        {
            Language = language;
            FamilyTemplatePath = familyTemplatePath;
            Create = new Creation.Application();
        }

        public LanguageType Language { get; }

        public string FamilyTemplatePath { get; }

        public Creation.Application Create { get; }

        public Document NewFamilyDocument(string templateFileName)
        {
            return new Document(this, ReadTemplate(templateFileName), true);
        }

        public Document NewProjectDocument(string templateFileName)
        {
            return new Document(this, ReadTemplate(templateFileName), false);
        }

        private static Template ReadTemplate(string templateFileName)
        {
            if (!File.Exists(templateFileName))
                throw new Exceptions.ApplicationException("The template file does not exist: " + templateFileName);
            return new Template(templateFileName, File.ReadAllLines(templateFileName));
        }
    }
}
