using UnityEngine;

/// <summary>
/// A fixed ring of inactive copies of one prefab. GetObject hands out the slot at the current
/// index, active, and moves the index on, wrapping at the end, whether or not the slot is still
/// in use; Reset returns a slot by deactivating it.
/// </summary>
public class MemoryPool
{
    private GameObject[] objects = new GameObject[0];
    private uint currentIndex = 0;

    public void Create(GameObject prefab, int count)
    {
        objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = Object.Instantiate(prefab) as GameObject;
            objects[i].SetActive(false);
        }
        currentIndex = 0;
    }

    /// <summary>
    /// The slot the next GetObject returns.
    /// </summary>
    public uint GetCurrentIndex()
    {
        return currentIndex;
    }

    public GameObject GetObject()
    {
        GameObject obj = objects[currentIndex];
        obj.SetActive(true);
        currentIndex = (currentIndex + 1) % (uint)objects.Length;
        return obj;
    }

    public void Reset(uint idx)
    {
        objects[idx].SetActive(false);
    }
}
