/*
 * Settings object that ConfigMng reads from JSON and writes back to it.
 */
using belreren.Models.M3UModels;

namespace belreren.Helpers
{
    public class Config
    {
        public bool IsDigitalClock { get; set; }

        /// <summary>
        /// Json.NET starts from the constructor's values, so 300 stays when the JSON has no
        /// PlaylistWidth key.
        /// </summary>
        public double PlaylistWidth { get; set; } = 300;

        public AccountType AccountType { get; set; }

        public string Url { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
