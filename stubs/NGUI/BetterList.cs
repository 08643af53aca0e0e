// Replacement for NGUI (a paid asset no registry serves): NGUI's growable list.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> mList = new List<T>();

    public void Add(T item) { mList.Add(item); }
    public bool Contains(T item) { return mList.Contains(item); }
    public void Clear() { mList.Clear(); }
}
