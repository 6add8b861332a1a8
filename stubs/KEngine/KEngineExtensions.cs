// Stand-in for KEngine's global extension methods: KToList.
using System.Collections.Generic;

public static class KEngineExtensions
{
    public static List<T> KToList<T>(this IEnumerable<T> source)
    {
        return new List<T>(source);
    }
}
