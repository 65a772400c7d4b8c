/*
 * Pairs user information and server information in one mutable container.
 */
namespace belreren.M3U.Xtream.Entities {
    public class XtreamPlayerApi {
        public XtreamUserInfo user_info { get; set; }
        public XtreamServerInfo server_info { get; set; }
    }
}
