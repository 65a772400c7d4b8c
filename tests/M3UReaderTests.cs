/*
 * Checks M3UReader on a local file that mixes CRLF and LF line endings.
 */
using System.IO;
using belreren.Playlist;
using Xunit;

public class M3UReaderTests
{
    [Fact]
    public async System.Threading.Tasks.Task ReadsTitlesAndUrlsFromAFile()
    {
        var path = Path.GetTempFileName();
        // Covers a quoted comma inside an attribute, a blank line and an #EXTVLCOPT line before
        // the first URL, plus a second entry with LF endings only.
        File.WriteAllText(path, "#EXTM3U\r\n#EXTINF:-1 tvg-name=\"News, HD\" group-title=\"A\",News HD\r\n\r\n#EXTVLCOPT:x\r\nhttp://host/live/1.ts\r\n#EXTINF:-1,Film\nhttp://host/movie/2.mp4\n");

        var channels = await M3UReader.ReadAsync(path);

        Assert.Equal(2, channels.Count);
        Assert.Equal("News HD", channels[0].Name);
        Assert.Equal("http://host/live/1.ts", channels[0].Url);
        Assert.Equal("Film", channels[1].Name);
        Assert.Equal("http://host/movie/2.mp4", channels[1].Url);
    }
}
