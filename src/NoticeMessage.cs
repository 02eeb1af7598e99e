/*
 * Writes text to the UILabel on the same GameObject, looking the label up only on the first call.
 */
using UnityEngine;

public class NoticeMessage : MonoBehaviour
{
    private UILabel label = null;
    public void SetMessage(string msg)
    {
        if (label == null)
        {
            label = this.GetComponent<UILabel>();
        }

        label.text = msg;
    }
}
