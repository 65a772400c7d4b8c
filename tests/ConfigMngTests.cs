/*
 * Checks that ConfigMng carries settings through a file and falls back to defaults when the file
 * is absent.
 */
using System.IO;
using belreren.Helpers;
using belreren.Models.M3UModels;
using Xunit;

public class ConfigMngTests
{
    [Fact]
    public void SavedSettingsLoadInANewManager()
    {
        var path = Path.GetTempFileName();
        var saved = new ConfigMng(path);
        saved.Instance.IsDigitalClock = true;
        saved.Instance.PlaylistWidth = 420;
        saved.Instance.AccountType = AccountType.Xtream;
        saved.Instance.Url = "http://127.0.0.1:8080";
        // Save writes the JSON that a second manager on the same path then reads.
        saved.Save();

        var loaded = new ConfigMng(path).Instance;

        Assert.True(loaded.IsDigitalClock);
        Assert.Equal(420, loaded.PlaylistWidth);
        Assert.Equal(AccountType.Xtream, loaded.AccountType);
        Assert.Equal("http://127.0.0.1:8080", loaded.Url);
    }

    [Fact]
    public void MissingFileGivesDefaults()
    {
        // No file exists at this path, so Config keeps its initial values: clock off, width 300
        // and M3U.
        var config = new ConfigMng(Path.Combine(Path.GetTempPath(), "belreren-missing.json")).Instance;

        Assert.False(config.IsDigitalClock);
        Assert.Equal(300, config.PlaylistWidth);
        Assert.Equal(AccountType.M3U, config.AccountType);
    }
}
