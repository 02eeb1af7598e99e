/*
 * Stores the map's move range, plays or stops background music on its AudioSource, and enables
 * itself only while a camera sees the map.
 */
using UnityEngine;

public class MapScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
    void Update()
    {
    }
    void OnBecameVisible()
    {
        enabled = true;
    }
    void OnBecameInvisible()
    {
        enabled = false;
    }

    public float MoveRange
    {
        get;
        set;
    }

    public void PlayBGM()
    {
        audio.Play();
    }

    public void StopBGM()
    {
        audio.Stop();
    }

}
