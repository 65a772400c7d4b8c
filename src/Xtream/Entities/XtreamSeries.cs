/*
 * Holds a series' position number, its name and an integer series identifier.
 */
namespace belreren.M3U.Xtream.Entities {
    public class XtreamSeries {
        public int num { get; set; }
        public string name { get; set; }
        public int series_id { get; set; }
    }
}
