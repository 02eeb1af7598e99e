/*
 * Lets the player drag to turn a lobby character. Each frame, touches on mobile or the left mouse
 * button elsewhere are routed to start, rotate and reset. Start stores the pointer position.
 * Rotate sends the horizontal offset from it to the character chosen by SelectRenderChar: 0 for
 * the main one, 1 for the first sub character. Reset clears both.
 */
using UnityEngine;

public class Lobby_CharacterRotation : MonoBehaviour 
{
    Vector3 vStartTouch = Vector3.zero;
    Vector3 vCurrentTouch = Vector3.zero;

    // Use this for initialization
    void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        ProcessTouchCharacter();
	}

    void ProcessTouchCharacter()
    {
        if (GameOption.Mobile)
        {
            // With no touches, reset runs every frame, so SelectRenderChar is forced to -1
            // whenever the screen is untouched.
            if(Input.touchCount == 0 )
            {
                TouchCharReset();
            }
            else
            {
                for (int loop = 0; loop < Input.touchCount; loop++)
                {
                    Touch touch = Input.GetTouch(loop);
                    Vector2 v2Touch = touch.position;

                    if (touch.phase == TouchPhase.Began)
                    {
                        TouchCharStart();
                    }

                    else if (touch.phase == TouchPhase.Moved)
                    {
                        TouchCharRotate();
                    }

                    else if (touch.phase == TouchPhase.Ended)
                    {
                        TouchCharReset();
                    }
                }
            }
        }

        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                TouchCharStart();
            }

            if (Input.GetMouseButton(0))
            {
                TouchCharRotate();
            }

            if (Input.GetMouseButtonUp(0))
            {
                TouchCharReset();
            }
        }
    }

    void TouchCharStart()
    {
        vStartTouch = Input.mousePosition;
    }

    void TouchCharRotate()
    {
        vCurrentTouch = Input.mousePosition;

        // The offset is measured from where the drag started, not from the last frame: start x 300
        // and pointer now at 250 give 50.
        Vector3 vRotation = vStartTouch - vCurrentTouch;

        if (SceneManager.CharacterManager)
        {
            if (GamePlay.Instance().SelectRenderChar == 0)
            {
                GameObject Char = SceneManager.GetCharacterManagerScript().GetLobbyMainChar();
                if(Char)
                {
                    Char.GetComponent<Lobby_CharScript>().SetRotateY(vRotation.x);
                }
            }
            else if (GamePlay.Instance().SelectRenderChar == 1)
            {
                GameObject Char = SceneManager.GetCharacterManagerScript().GetLobbySubChar(0);
                if (Char)
                {
                    Char.GetComponent<Lobby_CharScript>().SetRotateY(vRotation.x);
                }
            }
        }

    }

    void TouchCharReset()
    {
        vStartTouch = Vector3.zero;
        // After -1 neither branch in TouchCharRotate matches, so no character turns until the
        // selection is set to 0 or 1 again.
        GamePlay.Instance().SelectRenderChar = -1;
    }
}
