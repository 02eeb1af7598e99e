using UnityEngine;

public class DropshipBomber : MonoBehaviour
{
    void Start()
    {
        // Plays the "Take 001" clip on the legacy Animation component once.
        animation.Play("Take 001");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
