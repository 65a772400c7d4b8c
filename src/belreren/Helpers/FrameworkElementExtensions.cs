/*
 * Finds a resource by key from an element and casts it to T. A missing key or a wrong T throws.
 */
using System.Windows;

namespace belreren.Helpers
{
    public static class FrameworkElementExtensions
    {
        public static T GetStoryboardResource<T>(this FrameworkElement element, string key)
        {
            return (T)element.FindResource(key);
        }
    }
}
