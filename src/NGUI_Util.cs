using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NGUI helpers: prefabs added under the UI root, a full-screen input blocker, and the screen size in UI units.
/// </summary>
public static class NGUI_Util
{
    private const string UI_ROOT_NAME = "UI Root (2D)";

    /// <summary>
    /// The blocker sits in front of the scene's UI but behind the popups (NoticeManager.MIN_DEPTH is -610), so a popup
    /// opened while input is blocked can still be answered.
    /// </summary>
    private const float BLOCKER_DEPTH = -600.0f;

    private static GameObject blocker = null;

    public static GameObject AddPrefab(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        return NGUITools.AddChild(GameObject.Find(UI_ROOT_NAME), prefab);
    }

    /// <summary>
    /// Adds a row of a list under grid and places it at its index, each row its own height plus gap below the last.
    /// </summary>
    public static GameObject AddRow(GameObject grid, GameObject prefab, int index, float gap)
    {
        GameObject row = NGUITools.AddChild(grid, prefab);
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(row.transform);
        row.transform.localPosition = new Vector3(0, -index * (bound.size.y + gap));
        return row;
    }

    /// <summary>
    /// The list's row at index, shown again if the list has one, else added.
    /// </summary>
    public static GameObject GetRow(List<GameObject> rows, GameObject grid, GameObject prefab, int index, float gap)
    {
        if (index < rows.Count)
        {
            rows[index].SetActive(true);
            return rows[index];
        }
        rows.Add(AddRow(grid, prefab, index, gap));
        return rows[index];
    }

    /// <summary>
    /// true puts a full-screen collider over the UI so taps reach nothing behind it; false takes it away. The blocker
    /// belongs to the scene's UI root and goes with the scene.
    /// </summary>
    public static void EnableCollider(bool enable)
    {
        if (blocker == null)
        {
            if (!enable)
            {
                return;
            }
            blocker = new GameObject("InputBlocker");
            GameObject root = GameObject.Find(UI_ROOT_NAME);
            if (root != null)
            {
                blocker.transform.parent = root.transform;
                blocker.layer = root.layer;
            }
            blocker.transform.localPosition = new Vector3(0, 0, BLOCKER_DEPTH);
            BoxCollider box = blocker.AddComponent<BoxCollider>();
            box.size = GetScreenSize();
        }
        blocker.SetActive(enable);
    }

    /// <summary>
    /// Screen width and height in the units of the UI root (its manualHeight is the screen height), z = 1.
    /// </summary>
    public static Vector3 GetScreenSize()
    {
        GameObject root = GameObject.Find(UI_ROOT_NAME);
        UIRoot uiRoot = root != null ? root.GetComponent<UIRoot>() : null;
        if (uiRoot == null)
        {
            return new Vector3(Screen.width, Screen.height, 1.0f);
        }
        float height = uiRoot.manualHeight;
        return new Vector3(height * Screen.width / Screen.height, height, 1.0f);
    }
}
