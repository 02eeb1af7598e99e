// Stand-in for the NGUI plug-in's NGUITools: the helpers the game calls.
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
    // Instantiates prefab under parent with an identity local transform and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // The first T on go or on one of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.gameObject.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    // The first camera that draws the given layer.
    public static Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
        {
            if ((cam.cullingMask & layerMask) != 0)
            {
                return cam;
            }
        }
        return null;
    }

    // Sound is a placeholder: the clip goes to the engine's one-shot player and no source is returned.
    public static AudioSource PlaySound(AudioClip clip)
    {
        return PlaySound(clip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip != null)
        {
            AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
        }
        return null;
    }

    // Removes NGUI colour codes: [RRGGBB] and [-].
    public static string StripSymbols(string text)
    {
        return text == null ? null : Regex.Replace(text, @"\[([0-9A-Fa-f]{6}|-)\]", "");
    }
}
