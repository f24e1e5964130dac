/*
 * Shuffles any IList in place with a Fisher–Yates pass. The integer Random.Range upper bound is
 * exclusive, so j spans 0..i.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            (list[i], list[j]) = (list[j], list[i]); // swap
        }
    }
}
