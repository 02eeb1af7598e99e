using System.Collections.Generic;

/// <summary>
/// Orders from the largest to the smallest.
/// </summary>
public class ReverseComparer<T> : IComparer<T>
{
    public int Compare(T x, T y)
    {
        return Comparer<T>.Default.Compare(y, x);
    }
}
