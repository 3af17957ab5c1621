// Stand-in for the main add-in, shipped on its own.
using System;
using Autodesk.Revit.UI;

namespace NorreviaFamilyCreatorMain
{
    public class App
    {
        public Result OnStartup(UIControlledApplication a) => Report("OnStartup", a);

        public Result OnShutdown(UIControlledApplication a) => Report("OnShutdown", a);

        private Result Report(string method, UIControlledApplication a)
        {
            Console.WriteLine(method + " " + a.ControlledApplication.VersionNumber + " " + GetType().Assembly.Location);
            return Result.Succeeded;
        }
    }
}
