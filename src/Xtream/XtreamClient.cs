/*
 * Builds server URLs from a base address and credentials, then fetches JSON from them. The
 * constructor fixes the player_api.php URL and the get.php playlist URL. Each Get method adds its
 * action to the player_api URL and passes it to GetAsync, which downloads UTF-8 text and
 * deserializes it with Json.NET.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using belreren.M3U.Xtream.Entities;
using Newtonsoft.Json;

namespace belreren.M3U.Xtream {
    public class XtreamClient {
        private readonly string _playerApiUrl;

        public XtreamClient(string url, string username, string password) {
            // Escaping keeps a space or & in a credential from splitting the query, so "a b"
            // becomes a%20b.
            var account = "?username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password);
            _playerApiUrl = url.TrimEnd('/') + "/player_api.php" + account;
            PlaylistUrl = url.TrimEnd('/') + "/get.php" + account + "&type=m3u_plus";
        }

        public string PlaylistUrl { get; }

        public Task<XtreamPlayerApi> GetPlayerApiAsync() {
            return GetAsync<XtreamPlayerApi>(_playerApiUrl);
        }

        public Task<List<XtreamSeries>> GetSeriesAsync() {
            // The base URL already holds a ?, so the action is joined with &.
            return GetAsync<List<XtreamSeries>>(_playerApiUrl + "&action=get_series");
        }

        private static async Task<T> GetAsync<T>(string url) {
            // Each call creates its own WebClient and disposes it after the parse.
            using (var client = new WebClient { Encoding = Encoding.UTF8 }) {
                return JsonConvert.DeserializeObject<T>(await client.DownloadStringTaskAsync(url));
            }
        }
    }
}
