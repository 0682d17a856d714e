/*
 * Entry point that builds an RfaCreator from the Revit application, the output, DWG and options
 * file names and the unit flag, runs it, and disposes it through using even if Run throws.
 */
using Autodesk.Revit.ApplicationServices;

namespace InventorToRFA
{
  public static class InventorToRFA
  {
    public static void CreateRFA(
      Application application,
      string outputFileName,
      string dwgFileName,
      string optionsFileName,
      bool metricUnits)
    {
      using (var rfaCreator = new RfaCreator(application, outputFileName, dwgFileName, optionsFileName, metricUnits))
      {
        rfaCreator.Run();
      }
    }
  }
}
