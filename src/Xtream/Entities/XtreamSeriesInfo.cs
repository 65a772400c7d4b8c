/*
 * Groups lists of episode records under string keys in one settable dictionary.
 */
using System.Collections.Generic;

namespace belreren.M3U.Xtream.Entities {
    public class XtreamSeriesInfo {
        public Dictionary<string, List<XtreamSeriesEpisode>> episodes { get; set; }
    }
}
