/*
 * Runs CreateRFA with IFC settings and checks the IFC output lines, that the temporary project
 * leaves no file behind, that IFC4RV is refused and that a failed export names its path. Ifc
 * builds IFC settings around the Data of a one-parameter family from Host.
 */
using System;
using System.IO;
using System.Linq;

using Xunit;

namespace InventorToRFA.Tests
{
  public class IfcJobTests
  {
    private static DerivedSubstituteIFCExportSettings Ifc(DerivedSubstituteIFCExportSettings.IFCFileVersion version)
    {
      return new DerivedSubstituteIFCExportSettings { FileVersion = version, Data = Host.Family(Host.Length(1, "Width", 0.5)).Data };
    }

    [Fact]
    public void CreateRFA_exports_the_family_placed_in_a_temporary_project_as_IFC()
    {
      // The project files in temp are listed before the run; the same list afterwards shows the
      // temporary project was removed.
      string[] projectsBefore = Directory.GetFiles(Path.GetTempPath(), "*.rvt");
      string folder = Host.NewFolder();
      string output = Path.Combine(folder, "part.ifc");

      Host.CreateRFA(output, Path.Combine(Host.Sample, "ifc.xml"));

      string[] lines = File.ReadAllLines(output);
      Assert.Equal("IFC version: IFC4", lines[0]);
      Assert.Equal("template: Default_M_ENU.rte", lines[1]);
      // Assert.Single requires exactly one instance line and returns it for the suffix check.
      Assert.EndsWith(": FamilyInstance, family Family1, type Pump 100, location (0, 0, 0)", Assert.Single(lines, line => line.Contains("FamilyInstance")));
      Assert.Equal(projectsBefore, Directory.GetFiles(Path.GetTempPath(), "*.rvt"));
      // Only the IFC file is left in the output folder.
      Assert.Equal(new[] { "part.ifc" }, Directory.GetFiles(folder).Select(Path.GetFileName));
    }

    [Fact]
    public void IFC4RV_is_refused_and_writes_no_IFC_file()
    {
      string folder = Host.NewFolder();
      string output = Path.Combine(folder, "part.ifc");

      // The version is refused with an exact message, and no file is written.
      var error = Assert.Throws<ApplicationException>(
        () => Host.CreateRFA(output, Host.WriteSettings(Ifc(DerivedSubstituteIFCExportSettings.IFCFileVersion.IFC4RV), folder)));

      Assert.Equal("IFC File Version not supported: IFC4RV", error.Message);
      Assert.False(File.Exists(output));
    }

    [Fact]
    public void A_failed_export_is_reported()
    {
      // The "missing" subfolder is never created, so writing the IFC file fails.
      string output = Path.Combine(Host.NewFolder(), "missing", "part.ifc");

      var error = Assert.Throws<ApplicationException>(() => Host.CreateRFA(output, Path.Combine(Host.Sample, "ifc.xml")));

      Assert.Equal("IFC export failed: " + output, error.Message);
    }

    [Fact]
    public void The_IFC2x3_setting_exports_IFC2x3CV2()
    {
      string[] lines = Host.Run(Ifc(DerivedSubstituteIFCExportSettings.IFCFileVersion.IFC2x3), "part.ifc");

      // The IFC2x3 setting is written out as IFC2x3CV2.
      Assert.Equal("IFC version: IFC2x3CV2", lines[0]);
    }

    [Fact]
    public void Family_settings_for_an_IFC_output_fail_without_output()
    {
      string folder = Host.NewFolder();
      string output = Path.Combine(folder, "part.ifc");

      // Any exception type is accepted here; the check that matters is that no output exists.
      Assert.ThrowsAny<Exception>(() => Host.CreateRFA(output, Path.Combine(Host.Sample, "family.xml")));

      Assert.False(File.Exists(output));
    }
  }
}
