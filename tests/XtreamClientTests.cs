/*
 * Runs XtreamClient against a local HttpListener that answers like an Xtream server. Covers an
 * accepted password and a refused one, and reads the playlist URL through M3UReader.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using belreren.M3U.Xtream;
using belreren.Playlist;
using Xunit;

public class XtreamClientTests
{
    private static string Serve()
    {
        // Binding to port 0 lets the system pick a free port. The listener stops as soon as the
        // port is read, so HttpListener can take it.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                var query = context.Request.QueryString;
                // The checks run in order. A get.php m3u_plus request gets the playlist whatever
                // the password. After that, a password other than secret gets auth 0, get_series
                // gets one series, and anything else gets auth 1.
                var body = context.Request.Url.AbsolutePath == "/get.php" && query["type"] == "m3u_plus"
                    ? "#EXTM3U\n#EXTINF:-1,News\nhttp://host/live/1.ts\n#EXTINF:-1,Film\nhttp://host/movie/2.mp4\n"
                    : query["password"] != "secret" ? "{\"user_info\":{\"auth\":0}}"
                    : query["action"] == "get_series" ? "[{\"num\":1,\"name\":\"Show\",\"series_id\":7}]"
                    : "{\"user_info\":{\"auth\":1},\"server_info\":{\"port\":\"80\"}}";
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends the body and ends this request before the loop waits
                // for the next one.
                context.Response.Close();
            }
        });
        return url;
    }

    [Fact]
    public async Task AcceptedAccountGivesSeriesAndPlaylist()
    {
        var client = new XtreamClient(Serve(), "user", "secret");

        Assert.Equal(1, (await client.GetPlayerApiAsync()).user_info.auth);
        // The single series comes from the get_series JSON: name Show, series_id 7.
        var series = Assert.Single(await client.GetSeriesAsync());
        Assert.Equal("Show", series.name);
        Assert.Equal(7, series.series_id);
        var channels = await M3UReader.ReadAsync(client.PlaylistUrl);
        Assert.Equal(new[] { "News", "Film" }, new[] { channels[0].Name, channels[1].Name });
    }

    [Fact]
    public async Task WrongPasswordIsRefused()
    {
        var client = new XtreamClient(Serve(), "user", "wrong");

        // "wrong" fails the password check, so the server answers auth 0.
        Assert.Equal(0, (await client.GetPlayerApiAsync()).user_info.auth);
    }
}
