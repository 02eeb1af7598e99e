/*
 * Shows and hides a popup by scaling popUpRootObject to one or to zero instead of deactivating it.
 * A click on this object hides the popup. The label is cached in Start, so SetMessage or ShowPopup
 * called before Start leaves the text unchanged.
 */
using UnityEngine;

public class ScriptPopup : MonoBehaviour
{
    public GameObject popUpRootObject;
    public GameObject labelObject;

    private UILabel _label;

    void OnClick()
    {
        HidePopup();
    }

	void OnDestory()
	{
	}

    void Awake()
    {
    }

    void Start()
    {
        if (labelObject != null)
        {
            _label = labelObject.GetComponent<UILabel>();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetMessage(string message)
    {
        if (_label == null)
        {
            return;
        }

        _label.text = message;
    }

    public void ShowPopup(string message)
    {
        SetMessage(message);
        if (popUpRootObject != null)
        {
            popUpRootObject.transform.localScale = Vector3.one;
        }
    }

    public void HidePopup()
    {
        if (popUpRootObject != null)
        {
            popUpRootObject.transform.localScale = Vector3.zero;
        }
    }
}
