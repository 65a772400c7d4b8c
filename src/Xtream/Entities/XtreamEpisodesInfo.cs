/*
 * Declares an empty entity class that has no properties to fill.
 */
namespace belreren.M3U.Xtream.Entities {
    public class XtreamEpisodesInfo {
    }
}
