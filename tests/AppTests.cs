/*
 * Drives the add-in through the Revit stub: one test runs the stub's Main and checks, from console
 * output, that App ran from the single file left in a temp folder; the other calls OnShutdown
 * without OnStartup.
 */
using System;
using System.IO;
using Autodesk.Revit.UI;
using Xunit;

namespace GarvaLia.Tests
{
    public class AppTests
    {
        [Fact]
        public void RevitStartsAndClosesAFreshCopyOfTheMainAddIn()
        {
            string plugIns = "C:/ProgramData/Autodesk/ApplicationPlugins/NorreviaForRevit/2023";
            Directory.CreateDirectory(plugIns);
            File.Copy("NorreviaFamilyCreatorMain.dll", plugIns + "/NorreviaFamilyCreatorMain.dll", true);
            string temp = Path.GetTempPath() + "NorreviaFamilyCreator";
            Directory.CreateDirectory(temp);
            // Pre-seeded empty file: the assertion below needs exactly one file to remain in the
            // folder.
            File.WriteAllText(temp + "/NorreviaFamilyCreatorMainOld.dll", "");
            StringWriter output = new StringWriter();
            Console.SetOut(output);

            // Runs the stub's Main in this process, so its output reaches the captured writer.
            typeof(Result).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "NorreviaForRevit.addin", "2023" } });

            string copy = Assert.Single(Directory.GetFiles(temp));
            // Mono keeps App's backslash.
            Assert.Equal($"OnStartup 2023 {copy}\nOnStartup: Succeeded\nOnShutdown 2023 {copy}\nOnShutdown: Succeeded\n", output.ToString().Replace('\\', '/'));
        }

        [Fact]
        public void ShutdownWithoutStartupSucceeds()
        {
            object app = Activator.CreateInstance("GarvaLia", "GarvaLia.App").Unwrap();
            Assert.Equal(Result.Succeeded, ((IExternalApplication)app).OnShutdown(new UIControlledApplication()));
        }
    }
}
