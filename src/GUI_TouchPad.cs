/*
 * Runs the on-screen virtual joystick. Positions are normalized screen coordinates (0–1 on each
 * axis), which is what the GUITexture transforms here are placed in. Each frame Update decides
 * whether the pad is visible and places the outer circle. It then reads touches on mobile or the
 * left mouse button elsewhere, moves the inner stick and writes vMoveDirect. It also copies the
 * center and touch positions into GameTest. OnSelected and OnUnSelect tint both textures for
 * tutorial highlighting.
 */
using UnityEngine;

public class GUI_TouchPad : Singleton<GUI_TouchPad> 
{
	private bool Visible = true;
	private float PosX = 140;
	private float PosY = 140;
	
	public Transform InStick;
	public Transform OutCircle;
	public Vector3 vCenterPos;
	
	public Vector3 vMousePos;
	public Vector2 vScreenTouchPos;
	private bool IsTouching  = false;
	public Vector3 vMoveDirect = Vector3.zero;
	
	private Color backupColor;

	void	Start () 
	{
		// The pad's offset from the screen corner is given in pixels scaled by HeightScale, and
		// Update converts it to a screen fraction.
		PosX = 140f * GameOption.HeightScale;
		PosY = 140f * GameOption.HeightScale;
		
		Rect pixelInset;
		pixelInset = new Rect();
		pixelInset.width = 86 * GameOption.HeightScale;
		pixelInset.height = 86 * GameOption.HeightScale;
		// A negative inset of half the width and height centres each texture on its transform
		// position.
		pixelInset.x = -(pixelInset.width*0.5f);
		pixelInset.y = -(pixelInset.height*0.5f);
		InStick.gameObject.GetComponent<UnityEngine.GUITexture>().pixelInset = pixelInset;
		
		Rect pixelInset2;
		pixelInset2 = new Rect();
		pixelInset2.width = 256 * GameOption.HeightScale;
		pixelInset2.height = 256 * GameOption.HeightScale;
		pixelInset2.x = -(pixelInset2.width*0.5f);
		pixelInset2.y = -(pixelInset2.height*0.5f);
		OutCircle.gameObject.GetComponent<UnityEngine.GUITexture>().pixelInset = pixelInset2;
		
		// Only the outer circle's colour is saved, and OnUnSelect restores both textures to it.
		backupColor = OutCircle.gameObject.GetComponent<UnityEngine.GUITexture>().color;
	}
	
	void	Update ()
	{
		if(GamePlay.Instance().bPause) return;	// 일시 정지 상태면 무시!!!
		
		float posX = 0;
		float posY = 0;
		
		// The pad is visible only during play, in virtual-pad mode, and outside the result scene.
		if (GamePlay.Instance().IsGamePlaying)
		{
			if (GameOption.VirtualPadMode)
			{
				if(!GamePlay.Instance().ResultScene)
					Visible = true;
				else
					Visible = false;
			}
			else
				Visible = false;
		}
		else
			Visible = false;
		
		if (Visible)
		{
			// For example, with HeightScale 1 on a 1280-pixel-wide screen, posX is 140 / 1280 ≈
			// 0.109 on the left or about 0.891 on the right.
			if (GameOption.LeftPad)
				posX = PosX / Screen.width;
			else
				posX = 1 - (PosX / Screen.width);
			
			posY = PosY / Screen.height;
		}
		else
		{
			// When hidden, the pad is moved to negative coordinates, placing it off-screen.
			posX = -PosX;
			posY = -PosX;
		}
		
		OutCircle.position = new Vector3(posX, posY, 0);
		
		vCenterPos = new Vector3(posX, posY, 0);
		GameTest.CenterPos = vCenterPos;
		
		if (GameOption.Mobile)
		{
			if(GamePlay.Instance().ResultScene) return;
			
			if (Input.touchCount == 0) 
			{
				ResetPos();
			}
			else
			{
				// Every touch is checked in turn, and only those within the pad radius (see
				// IsPadTouching) move the stick; a later touch in the same frame can override an
				// earlier one's effect.
				for (int i=0; i<Input.touchCount; ++i)
				{
					Touch onetouch = Input.GetTouch(i);
				
					Vector2 point = onetouch.position;
					vScreenTouchPos = new Vector2(point.x / Screen.width, point.y / Screen.height);
					GameTest.TouchPos = vScreenTouchPos;

					if (IsPadTouching())
					{
						vMousePos = new Vector3(vScreenTouchPos.x, vScreenTouchPos.y, 0);
						if (onetouch.phase == TouchPhase.Ended) 
						{
							ResetPos();
						}
						else if (onetouch.phase == TouchPhase.Moved)
						{
							float distance = Vector3.Distance(vCenterPos, vMousePos);
							
							// Within 0.11 × HeightScale of the center, the stick follows the
							// finger. Up to 0.5, only the direction updates and the stick stays
							// put. Beyond that, the pad resets. vMoveDirect is the raw offset, not
							// a unit vector.
							if (distance < 0.11f * GameOption.HeightScale)
							{
								InStick.position = vMousePos;
							 	vMoveDirect = vMousePos - vCenterPos;
							}
							else if (distance < 0.5f * GameOption.HeightScale)
							{
								vMoveDirect = vMousePos - vCenterPos;
							}
							else
							{
								ResetPos();
							}
						}
					}
				}
			}
		}
		else
		{
			if (Input.GetMouseButton(0)) 
		    {
		      	float posX1 = Input.mousePosition.x / Screen.width;
				float posY1 = Input.mousePosition.y / Screen.height;
				vMousePos = new Vector3(posX1, posY1, 0);
				
				float distance = Vector3.Distance(InStick.position, vMousePos);
				
				// A drag starts only when the press lands within 0.1 of the inner stick. After
				// that it continues for as long as the button is held, even if the cursor leaves
				// the stick.
				if (distance <= 0.1f)
					IsTouching = true;
			}
			else
			{
				IsTouching = false;
			}
			
			if (!Input.GetMouseButton(0)) 
				IsTouching = false;
			
			if (IsTouching)
			{
				float distance = Vector3.Distance(vCenterPos, vMousePos);
				
				if (distance < 0.11f * GameOption.HeightScale)
				{
					InStick.position = vMousePos;
				 	vMoveDirect = vMousePos - vCenterPos;
				}
				else if (distance < 0.5f * GameOption.HeightScale)
				{
					vMoveDirect = vMousePos - vCenterPos;
				}
				else
				{
					ResetPos();
				}
			}
			else
			{
				ResetPos();
			}
		}
	}
	
	/// <summary>
	/// Recentres the stick and zeroes the direction, so no movement is reported.
	/// </summary>
	private void ResetPos()
	{
		InStick.position = vCenterPos;
		vMoveDirect = Vector3.zero;
	}
	
	public bool IsPadTouching()
	{
		// The distance is measured in screen fractions, so the 0.2 × HeightScale radius spans
		// different pixel counts horizontally and vertically on non-square screens.
		float distance = Vector2.Distance(vCenterPos, vScreenTouchPos);
		
		if (distance < 0.2f * GameOption.HeightScale)
		{
			return true;
		}
		
		return false;
	}
	
	public void OnSelected()
	{
		OutCircle.gameObject.GetComponent<UnityEngine.GUITexture>().color = new Color(0.25f, 0, 0, 0.25f);
		InStick.gameObject.GetComponent<UnityEngine.GUITexture>().color = new Color(0.25f, 0, 0, 0.25f);
	}
	
	public void OnUnSelect()
	{
		OutCircle.gameObject.GetComponent<UnityEngine.GUITexture>().color = backupColor;
		InStick.gameObject.GetComponent<UnityEngine.GUITexture>().color = backupColor;
	}
}
