using System.Linq;
using Xunit;

namespace SIR.Tests
{
    public class DBHandlerTests
    {
        [Fact]
        public void CreateDB_fills_settings_priorities_and_languages()
        {
            string file = TestFile.NewFile("Site A");
            Assert.True(DBHandler.isConnectedToDB());
            SIRTypes.SettingsType settings = DBHandler.getSettings();
            Assert.Equal("Site A", settings.ProjectTitle);
            Assert.Equal(SIRTypes.PeriodicityType.Daily, settings.Periodicity);
            Assert.Equal("YYYYMMDD##", settings.RefNoFormat);
            Assert.Equal(3, DBHandler.readPriorities().Count);
            Assert.Contains(DBHandler.readLanguages(""), l => l.Code == "ENG");
        }
    }
}
