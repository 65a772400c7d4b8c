/*
 * Entity that holds the auth number from a user_info JSON object.
 */
namespace belreren.M3U.Xtream.Entities {
    public class XtreamUserInfo {
        /// <summary>
        /// The tests expect 1 for an accepted account and 0 for a refused one.
        /// </summary>
        public int auth { get; set; }
    }
}
