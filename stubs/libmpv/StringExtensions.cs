// Stand-in for the outside library libmpv, which no registry serves: only the member that belreren calls.
namespace libmpv.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
