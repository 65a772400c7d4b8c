/*
 * Server details held entirely as strings, ports and current time included, so numeric use needs
 * parsing.
 */
namespace belreren.M3U.Xtream.Entities {
    public class XtreamServerInfo {
        public string url { get; set; }
        public string port { get; set; }
        public string rtmp_port { get; set; }
        public string timezone { get; set; }
        public string time_now { get; set; }
    }
}
