/*
 * Builds a new array: the existing elements, then one appended item.
 */
namespace MiviVan {
using System.Linq;

public static class ArrayExtensions {
    public static T[] ExtendedBy<T>(this T[] existing, T add) =>
        existing.Concat(new [] { add }).ToArray();
}
}
