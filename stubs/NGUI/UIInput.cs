// Stand-in for the NGUI plug-in's UIInput: a text box whose text shows on its label. Typed text arrives as
// UICamera's OnInput(string) message; Enter sends functionName(text) to eventReceiver (itself when unset).
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    private string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            mText = value;
            if (label != null)
            {
                label.text = value;
            }
        }
    }

    void OnInput(string input)
    {
        foreach (char c in input)
        {
            if (c == '\n' || c == '\r')
            {
                GameObject receiver = eventReceiver != null ? eventReceiver : gameObject;
                receiver.SendMessage(functionName, text, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                text += c;
            }
        }
    }
}
