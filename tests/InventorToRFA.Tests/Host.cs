/*
 * Tests build settings with Family, Length and Pipe, and Run passes them through WriteSettings
 * into a new folder, calls CreateRFA and reads the result back as lines. CreateRFA uses
 * sample/part.dwg when no drawing is given and a template folder next to the test binaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Autodesk.Revit.ApplicationServices;

namespace InventorToRFA.Tests
{
  /// <summary>
  /// Does the caller's part, as the example does: the stand-in application, settings written as
  /// XML, and CreateRFA into a folder of the test's own.
  /// </summary>
  internal static class Host
  {
    /// <summary>
    /// The sample files are read from beside the test assembly.
    /// </summary>
    public static readonly string Sample = Path.Combine(AppContext.BaseDirectory, "sample");

    public static string NewFolder()
    {
      // A GUID in N format gives each call its own folder, so tests don't share outputs.
      string folder = Path.Combine(Path.GetTempPath(), "InventorToRFA.Tests", Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    public static void CreateRFA(string output, string settingsFile, string dwgFile = null)
    {
      // Each call builds a new Application with US English and the family template folder under
      // the test binaries.
      var application = new Application(LanguageType.English_USA, Path.Combine(AppContext.BaseDirectory, "RevitTemplates", "Family Templates"));
      InventorToRFA.CreateRFA(application, output, dwgFile ?? Path.Combine(Sample, "part.dwg"), settingsFile, true);
    }

    /// <summary>
    /// Writes the settings, runs CreateRFA into a new folder and returns the output's lines.
    /// </summary>
    public static string[] Run(ExportSettings settings, string outputName = "part.rfa", string dwgFile = null)
    {
      string folder = NewFolder();
      CreateRFA(Path.Combine(folder, outputName), WriteSettings(settings, folder), dwgFile);
      return File.ReadAllLines(Path.Combine(folder, outputName));
    }

    public static string WriteSettings(ExportSettings settings, string folder)
    {
      string settingsFile = Path.Combine(folder, "settings.xml");
      using (var writer = new StreamWriter(settingsFile))
        new XmlSerializer(settings.GetType()).Serialize(writer, settings);
      return settingsFile;
    }

    public static DerivedSubstituteRFAExportSettings Family(params Parameter[] parameters)
    {
      // Each family has the single type "Type 1" and empty connector and link lists, so tests can
      // add to them.
      return new DerivedSubstituteRFAExportSettings
      {
        Data = new DerivedSubstituteData
        {
          SingleFamilyType = "Type 1",
          Parameters = parameters.ToList(),
          Connectors = new List<BIMConnector>(),
          ConnectorLinks = new List<BIMConnectorLink>()
        }
      };
    }

    public static Parameter Length(uint id, string name, double value, string formula = null)
    {
      return new Parameter
      {
        Id = id, Name = name, NumericalValue = value, Units = Parameter.UnitsType.Length, NeedExportToRevit = true,
        IsFormulaExpression = formula != null, Expression = formula
      };
    }

    public static BIMConnector Pipe(uint id, double x)
    {
      return new BIMConnector
      {
        Id = id,
        DefinitionType = BIMConnector.BIMConnectorDefinitionType.PipeConnector,
        Definition = new BIMConnector.BIMPipeConnectorDefinition
        {
          ConnectorShape = BIMConnector.BIMConnectorShape.CircularShape,
          ConnectorLocation = new AbsoluteConnectorLocation { Origin = new Point { X = x }, Direction = new Vector { X = 1 } }
        }
      };
    }

    public static string Line(this string[] lines, string start)
    {
      // Single throws when no line or more than one line starts with the prefix; the ordinal
      // comparison is case-sensitive, so "Width" and "width" stay apart.
      return lines.Single(line => line.StartsWith(start, StringComparison.Ordinal));
    }
  }
}
