/*
 * One playlist entry: its display name and its stream URL.
 */
namespace belreren.Models.M3UModels
{
    public class M3UChannel
    {
        public string Name { get; set; }

        public string Url { get; set; }
    }
}
