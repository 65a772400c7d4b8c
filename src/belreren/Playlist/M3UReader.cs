/*
 * Turns M3U playlist text into channels. ReadAsync downloads UTF-8 text from a URL or a local file
 * path and passes it to Parse, which pairs each #EXTINF line with the next address line.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using belreren.Models.M3UModels;

namespace belreren.Playlist
{
    public static class M3UReader
    {
        public static async Task<List<M3UChannel>> ReadAsync(string pathOrUrl)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return Parse(await client.DownloadStringTaskAsync(pathOrUrl));
            }
        }

        public static List<M3UChannel> Parse(string text)
        {
            var channels = new List<M3UChannel>();
            M3UChannel channel = null;
            foreach (var rawLine in text.Split('\n'))
            {
                // Trim also strips the \r of CRLF endings, so both line styles parse the same way.
                var line = rawLine.Trim();
                if (line.StartsWith("#EXTINF"))
                {
                    // A second #EXTINF that comes before any URL replaces this pending channel.
                    channel = new M3UChannel { Name = line.Substring(TitleStart(line)).Trim() };
                }
                else if (channel != null && line.Length > 0 && !line.StartsWith("#"))
                {
                    // Only a non-empty, non-# line after an #EXTINF becomes the URL. Option lines
                    // such as #EXTVLCOPT are skipped, and a URL with no pending channel is
                    // dropped.
                    channel.Url = line;
                    channels.Add(channel);
                    channel = null;
                }
            }

            return channels;
        }

        /// <summary>
        /// Returns the index after the first comma outside double quotes. In #EXTINF:-1
        /// tvg-name="News, HD",News HD the quoted comma is skipped, so the name is News HD.
        /// </summary>
        private static int TitleStart(string line)
        {
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                if (line[i] == '"')
                    quoted = !quoted;
                else if (line[i] == ',' && !quoted)
                    return i + 1;
            }

            // With no unquoted comma the name comes out empty.
            return line.Length;
        }
    }
}
