/*
 * Turns a group of sprites on or off from a number, read either as a count or as a single
 * one-based index.
 */
using UnityEngine;

public class GroupEnableImage : MonoBehaviour
{
    public enum TYPE
    {
        ENABLE_COUNT,
        ENABLE_ONE
    }

    public TYPE type;

    public UISprite[] images;

    public void SetEnableImage(uint num)
    {
        if (images == null)
        {
            // Falls back to child sprites when none are assigned.
            images = GetComponentsInChildren<UISprite>();
        }

        for (int i = 0; i < images.Length; ++i)
        {
            switch (type)
            {
                case TYPE.ENABLE_COUNT:
                    // For num 3 with five sprites, ENABLE_COUNT shows indexes 0 to 2, while
                    // ENABLE_ONE below shows only index 2; num 0 hides all.
                    images[i].gameObject.SetActive(i < num);
                    break;
                case TYPE.ENABLE_ONE:
                    if (i + 1 == num)
                    {
                        images[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        images[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }
}
