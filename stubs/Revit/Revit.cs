// Stand-in for Revit: Revit.exe <manifest.addin> <version>
using System;
using System.IO;
using System.Xml.Linq;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Revit's Result also has Failed and Cancelled.
    /// </summary>
    public enum Result { Succeeded }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication a);
        Result OnShutdown(UIControlledApplication a);
    }

    public class UIControlledApplication
    {
        public ApplicationServices.ControlledApplication ControlledApplication = new ApplicationServices.ControlledApplication();
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Only the first AddIn is read; Revit loads every one in the manifest.
            XElement addIn = XDocument.Load(args[0]).Root.Element("AddIn");
            IExternalApplication app = (IExternalApplication)Activator.CreateInstanceFrom(Path.Combine(Path.GetDirectoryName(args[0]), addIn.Element("Assembly").Value), addIn.Element("FullClassName").Value).Unwrap();
            UIControlledApplication a = new UIControlledApplication();
            a.ControlledApplication.VersionNumber = args[1];
            Console.WriteLine("OnStartup: " + app.OnStartup(a));
            Console.WriteLine("OnShutdown: " + app.OnShutdown(a));
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        public string VersionNumber;
    }
}
