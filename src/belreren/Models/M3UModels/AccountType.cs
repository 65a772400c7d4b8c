/*
 * Lists three account kinds. M3U has value 0, so it is the default.
 */
namespace belreren.Models.M3UModels
{
    public enum AccountType
    {
        M3U,
        Xtream,
        StalkerPortal
    }
}
