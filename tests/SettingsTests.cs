/*
 * Settings are kept in static fields and options in an instance, and both are checked through a
 * store, overwrite, restore cycle. The in-memory values are changed after storing, so only a real
 * read-back can make the assertions pass.
 */
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    public class SettingsTests
    {
        [Fact]
        public void settingsAndOptionsAreStoredAndReadBack()
        {
            settings.m_strPlayer = "slim";
            settings.m_strSlimServer = "127.0.0.1";
            settings.m_bShowFindPanel = false;
            settings.m_strRadioStationPort = "8123";
            settings.m_strRegUsername = "someone";
            settings.m_strRegKey = "not a key";
            settings.store();

            options o = new options();
            o.MinimizeToTray = true;
            o.TheBrowsePort = "9191";
            o.store();

            // These overwrites differ from every stored value, so each assertion below fails
            // unless restore reads the value back.
            settings.m_strPlayer = "internal";
            settings.m_strSlimServer = "";
            settings.m_bShowFindPanel = true;
            settings.m_strRadioStationPort = "";
            settings.m_strRegKey = "";

            settings.restore();
            Assert.Equal("slim", settings.m_strPlayer);
            Assert.Equal("127.0.0.1", settings.m_strSlimServer);
            Assert.False(settings.m_bShowFindPanel);
            Assert.Equal("8123", settings.m_strRadioStationPort);
            Assert.Equal("not a key", settings.m_strRegKey);
            // Storing a key string and reading it back is not enough: this key is expected to
            // leave the program unregistered.
            Assert.False(myutility.isRegistered());

            options r = new options();
            r.restore();
            Assert.True(r.MinimizeToTray);
            Assert.Equal("9191", r.TheBrowsePort);
            // The player is stored again as "internal", so "slim" is not left persisted once the
            // test ends.
            settings.m_strPlayer = "internal";
            settings.store();
        }
    }
}
