using UnityEngine;

public class GUI_Btn_RenderChar : MonoBehaviour {

    public int Index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The index is kept only while pressed. Release resets it to -1, which means nothing is
    /// selected.
    /// </summary>
    void OnPress(bool isPressed)
    {
        GamePlay.Instance().SelectRenderChar = isPressed ? Index : -1;
    }

    void OnClick()
    {
        GamePlay.Instance().SelectRenderChar = -1;
    }
}
