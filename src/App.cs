using System;
using Autodesk.Revit.UI;
using System.Reflection;
using System.IO;

namespace GarvaLia
{
    /// <summary>
    /// Revit external application that hands its startup and shutdown work to a class in a
    /// separately stored library, loaded from a uniquely named temporary copy.
    /// </summary>
    internal class App : IExternalApplication
    {
        /// <summary>
        /// Set in OnStartup and read by Loadassembly, so OnStartup must run before OnShutdown can
        /// load anything.
        /// </summary>
        private string _fullPath = "";

        private string _dllLocation = @"C:\ProgramData\Autodesk\ApplicationPlugins\NorreviaForRevit";

        public Result OnStartup(UIControlledApplication a)
        {

            Directory.CreateDirectory(_dllLocation);
            // The path gets the product version as a subfolder, so each release reads its own
            // library. For version 2024 it becomes ...\NorreviaForRevit\2024\.
            _dllLocation = _dllLocation + @"\" + a.ControlledApplication.VersionNumber.ToString() + @"\";
            Directory.CreateDirectory(_dllLocation);

            // A fresh GUID per session keeps this copy's name from clashing with copies that other
            // running sessions still hold loaded.
            string newName = "NorreviaFamilyCreatorMain" + Guid.NewGuid().ToString() + ".dll";

            Directory.CreateDirectory(Path.GetTempPath() + @"NorreviaFamilyCreator");

            // add file path
            _fullPath = Path.GetTempPath() + @"NorreviaFamilyCreator\" + newName;

            // delete old files
            string[] files = Directory.GetFiles(Path.GetTempPath() + @"NorreviaFamilyCreator", "NorreviaFamilyCreator*", SearchOption.TopDirectoryOnly);

            // Copies still locked by another session fail to delete; the empty catch skips them so
            // startup continues.
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }

            // Throws if the library is missing from the version folder, so startup fails.
            File.Copy(_dllLocation + "NorreviaFamilyCreatorMain.dll", _fullPath);

            Loadassembly(a, "OnStartup");

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication a)
        {
            try
            {
                Loadassembly(a, "OnShutdown");
            }
            catch { }

            return Result.Succeeded;
        }

        /// <summary>
        /// Each call creates a new instance, so OnStartup and OnShutdown run on separate objects
        /// and share no instance state.
        /// </summary>
        private void Loadassembly(UIControlledApplication a, string method)
        {
            Type classType = Assembly.LoadFrom(_fullPath).GetType("NorreviaFamilyCreatorMain.App");
            MethodInfo MI = classType.GetMethod(method);
            object classInstance = Activator.CreateInstance(classType, null);
            MI.Invoke(classInstance, new object[] { a });
        }
    }
}
