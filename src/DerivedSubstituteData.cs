/*
 * Groups the data for a derived substitute (connectors, their links, a component description and
 * parameters) with file settings that carry it into an RFA or IFC export.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using static InventorToRFA.BIMConnector;

namespace InventorToRFA
{
  #region Derived Substitute Data

  public class ExportSettings
  {
    public DerivedSubstituteData Data { get; set; }

    public string CustomFamilyTemplateFileName { get; set; }

    public string FilePath { get; set; }
  }

  public class DerivedSubstituteRFAExportSettings : ExportSettings
  {
  }

  public class DerivedSubstituteIFCExportSettings : ExportSettings
  {
    #region Fields

    /// <summary>
    /// Only the IFC settings add a schema version; the RFA settings use the base fields alone.
    /// </summary>
    public enum IFCFileVersion
    {
      IFC2x3,
      IFC4,
      IFC4DTV,
      IFC4RV
    }

    public IFCFileVersion FileVersion { get; set; }
    #endregion
  }

  public class DerivedSubstituteData
  {

    public string SingleFamilyType
    {
      get; set;
    }

    public string CADFilePath
    {
      get;  set;
    }

    public List<BIMConnector> Connectors { get; set; }

    public List<BIMConnectorLink> ConnectorLinks { get; set; }

    public BIMComponentDescription BimComponentDescription { get; set; }

    /// <summary>
    /// A public field, not a property, and like the lists above it stays null until assigned.
    /// </summary>
    public List<Parameter> Parameters;
  }

  #endregion
}
