/*
 * Tests the registration entry point against throwaway copies of this test assembly. xUnit makes a
 * new instance per test, so each test gets its own temporary folder as current directory and has
 * Console output captured, which Dispose restores before deleting the folder.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Xunit;

namespace RegisterSAP2000.Tests
{
    // The class itself is the COM-visible class that regasm registers from the copies of this assembly.
    [Guid("6C1F3A52-8E4B-4D0A-9F27-3B5D81E6C4A9")]
    public class RegisterTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path keeps separate runs from sharing a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string previousFolder = Environment.CurrentDirectory;
        private readonly TextWriter previousOut = Console.Out;
        private readonly StringWriter output = new StringWriter();

        public RegisterTests()
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(previousOut);
            // The working directory is moved out before the delete, because a directory in use as
            // the current directory cannot be removed on Windows.
            Environment.CurrentDirectory = previousFolder;
            Directory.Delete(folder, true);
        }

        private string RunMain(params string[] files)
        {
            foreach (string file in files)
                File.Copy(typeof(RegisterTests).Assembly.Location, Path.Combine(folder, file));
            RegisterModule.Main();
            return output.ToString();
        }

        [Fact]
        public void MainRegistersEachAssemblyAndSAP2000v18ForTheOtherBitness()
        {
            string text = RunMain("SAP2000v18.dll", "SAP2000.exe", "ZenleLixLoadOptimizer.dll");

            Assert.Contains(" Registering SAP2000v18.dll...Done!", text);
            Assert.Contains(" Registering SAP2000.exe...Done!", text);
            Assert.Contains(" Registering ZenleLixLoadOptimizer.dll...Done!", text);
            Assert.Contains(" Registering SAP2000v18.dll (32bit)...Done!", text);
            // All copies share this CLSID key, so the CodeBase read here is whichever registration
            // wrote it last, and the test needs that to be the SAP2000v18.dll copy.
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\{6C1F3A52-8E4B-4D0A-9F27-3B5D81E6C4A9}\InprocServer32"))
                Assert.Equal(new Uri(Path.Combine(folder, "SAP2000v18.dll")).AbsoluteUri, key.GetValue("CodeBase"));
        }

        [Fact]
        public void MainReportsAMissingAssemblyAndRegistersTheOthers()
        {
            string text = RunMain("SAP2000v18.dll", "SAP2000.exe");

            Assert.Contains(" Registering SAP2000v18.dll...Done!", text);
            Assert.Contains(" Registering SAP2000.exe...Done!", text);
            Assert.Contains(" Registering ZenleLixLoadOptimizer.dll...Error: Failed to register ZenleLixLoadOptimizer.dll", text);
        }

        [Fact]
        public void RegisterCOMReturnsWhetherRegsvr32Succeeded()
        {
            // Only Server.dll is created, with this text; Missing.dll never exists and gives the
            // failing case.
            File.WriteAllText(Path.Combine(folder, "Server.dll"), "DllRegisterServer");

            Assert.True(cRegister.RegisterCOM("Server.dll"));
            Assert.False(cRegister.RegisterCOM("Missing.dll"));
            Assert.Contains("Error: Failed to register Missing.dll", output.ToString());
        }
    }
}
