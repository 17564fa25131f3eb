using System;
using System.Collections.Generic;
using UnityEngine;

public static class ListHelper
{
    public static T Random<T>(this IList<T> source)
    {
        return source.Random(0, source.Count);
    }

    public static T Random<T>(this IList<T> source, int from, int to)
    {
        // The integer Range excludes to, so Random(list) picks 0..Count-1. An empty list makes the
        // indexer throw.
        int random = UnityEngine.Random.Range(from, to);
        return source[random];
    }
}
