// Stand-in for the NGUI plug-in's UICheckbox: a click toggles it, and every change of state sends
// functionName(isChecked) to eventReceiver. Boxes sharing a radioButtonRoot act as one radio group.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public Transform radioButtonRoot;

    private bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            // A radio button is unchecked only by checking another one of its group.
            if (radioButtonRoot == null || value)
            {
                Set(value);
            }
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    void Set(bool state)
    {
        if (mChecked == state)
        {
            return;
        }
        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
            {
                if (cb != this && cb.radioButtonRoot == radioButtonRoot)
                {
                    cb.Set(false);
                }
            }
        }
        mChecked = state;
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }
}
