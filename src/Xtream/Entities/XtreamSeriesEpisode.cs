/*
 * One episode record: integer id, title, container extension and a nested info object.
 */
namespace belreren.M3U.Xtream.Entities {
    public class XtreamSeriesEpisode {
        public int id { get; set; }
        public string title { get; set; }
        public string container_extension { get; set; }
        public XtreamEpisodesInfo info { get; set; }
    }
}
