/*
 * Groups the listed image buttons so that one of them is the active member. Start makes the first
 * button active if none is set, then sends OnActive to every button. A click sends OnActive false
 * to the old button and true to the clicked one, which then becomes active.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Group Image Button")]
public class UIGroupImageButton : MonoBehaviour {
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement;
    public int offset = 0;

    public UIImageButton[] mImageButtons;
    private UIImageButton mActiveBtn;
    public UIImageButton ActiveBtn
    {
        get
        {
            return mActiveBtn;
        }
    }

    public void OnArrange(Arrangement arrangeType, int offset)
    {
        
    }

    public void OnClick(GameObject sender)
    {
        UIImageButton btn = sender.GetComponent<UIImageButton>();
        // Clicking the button that is already active, or an object with no UIImageButton, changes
        // nothing.
        if (btn != null && mActiveBtn != btn)
        {
            mActiveBtn.SendMessage("OnActive", false, SendMessageOptions.DontRequireReceiver);
            mActiveBtn = btn;
            mActiveBtn.SendMessage("OnActive", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Start()
    {
        if (mActiveBtn == null)
        {
            mActiveBtn = mImageButtons[0];
        }

        for (uint i = 0; i < mImageButtons.Length; ++i)
        {
            // Each button gets true only if it is the active one, and false otherwise.
            mImageButtons[i].SendMessage("OnActive", mActiveBtn == mImageButtons[i], SendMessageOptions.DontRequireReceiver);
        }
    }
}
