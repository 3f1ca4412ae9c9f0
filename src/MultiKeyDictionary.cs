/*
 * Two-level dictionary that maps a T1 key to an inner dictionary of T2 keys and T3 values.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading a missing key adds and returns an empty inner dictionary, so even lookups grow the
    /// outer map.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!base.ContainsKey(key))
                this.Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> d;
            this.TryGetValue(key, out d);
            return d;
        }
    }

    /// <summary>
    /// Unlike the indexer, this check never adds entries, and a missing first key gives false.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> d;
        this.TryGetValue(key1, out d);

        if (d == null)
            return false;
        else
            return d.ContainsKey(key2);
    }
}
