using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SIR.Tests
{
    /// <summary>
    /// Makes a register file from the built template the way a new file is made, and opens it.
    /// </summary>
    static class TestFile
    {
        public const string UserPassword = "user pass";

        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// The program looks for its files (language files, template, config, Files folder) beside
        /// Application.ExecutablePath, which Mono takes from the first command-line argument, the
        /// test host: it is pointed at the SIR.exe built beside the tests, or at exePath.
        /// </summary>
        public static void RunAsProgram(string exePath = null)
        {
            mono_runtime_set_main_args(1, new[] { exePath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SIR.exe") });
        }

        public static string TemplatePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "SIRTemplateDB.mfsi"); }
        }

        public static string NewFile(string name = "Project")
        {
            RunAsProgram();
            string dir = Path.Combine(Path.GetTempPath(), "sirtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name + ".mfsi");
            File.Copy(TemplatePath, file);
            DBHandler.disconnectFromDB();
            if (Globals.AllLangs.Count == 0)
            {
                Globals.AllLangs.Add(new SIRTypes.LanguageType("ENG", "ENG", "English", 1, "ENG.png", 0));
            }
            if (!DBHandler.CreateDB(file, "ENG", Utils.Enc(Properties.Resources.DefaultAdminPassword), Utils.Enc(UserPassword)))
            {
                throw new InvalidOperationException("CreateDB failed");
            }
            Globals.Settings = DBHandler.getSettings();
            return file;
        }
    }
}
