// The caller's part: a command running inside Revit hands its application to CreateRFA. Here the
// application is the stand-in from stubs/RevitAPI, with the templates of stubs/RevitTemplates.
using System;
using System.IO;

using Autodesk.Revit.ApplicationServices;

namespace CreateRfa
{
  internal static class Program
  {
    private static int Main(string[] args)
    {
      if (args.Length < 3)
      {
        Console.Error.WriteLine("usage: CreateRfa <output> <geometry.dwg> <settings.xml> [metric|imperial]");
        return 2;
      }

      var application = new Application(LanguageType.English_USA, Path.Combine(AppContext.BaseDirectory, "RevitTemplates", "Family Templates"));
      bool metricUnits = args.Length < 4 || args[3] != "imperial";
      try
      {
        InventorToRFA.InventorToRFA.CreateRFA(application, args[0], args[1], args[2], metricUnits);
        Console.WriteLine("Wrote " + Path.GetFullPath(args[0]));
        return 0;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine(ex.Message);
        return 1;
      }
    }
  }
}
