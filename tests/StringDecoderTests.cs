/*
 * Tests the file helpers that extend string paths, and the program's resource strings.
 */
using System.IO;
using Xunit;

public class StringDecoderTests
{
    [Fact]
    public void FileHelpersWriteAppendAndReadBack()
    {
        var path = Path.GetTempFileName();
        using (var stream = path.OpenWrite())
            stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
        // OpenAppend writes after the three bytes from OpenWrite, so reading back gives all five.
        using (var stream = path.OpenAppend())
            stream.Write(new byte[] { 4, 5 }, 0, 2);

        Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, path.ReadAllBytes());
    }

    [Fact]
    public void ReadAllBytesGivesNullForEmptyPathMissingFileAndShortFile()
    {
        var shortFile = Path.GetTempFileName();
        File.WriteAllBytes(shortFile, new byte[] { 1, 2 });

        // ReadAllBytes gives null instead of throwing for an empty path, a missing file and a
        // two-byte file.
        Assert.Null("".ReadAllBytes());
        Assert.Null(Path.Combine(Path.GetTempPath(), "belreren-missing.bin").ReadAllBytes());
        Assert.Null(shortFile.ReadAllBytes());
    }

    [Fact]
    public void ResourceStringsReadTheProgramStrings()
    {
        // Reads the PlayerPlaylistOff key through the resource manager that ResourceStrings
        // returns.
        Assert.Equal("Playlist off", ResourceStrings.GetResourceManager().GetString("PlayerPlaylistOff"));
    }
}
