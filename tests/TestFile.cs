using System;
using System.IO;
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

        public static string TemplatePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "SIRTemplateDB.mfsi"); }
        }

        public static string NewFile(string name = "Project")
        {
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
