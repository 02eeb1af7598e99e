/*
 * Third-person camera rig. Update changes the main camera's field of view toward a wide or normal
 * angle and applies arrow-key or right-mouse tilt while rotation is allowed. LateUpdate then moves
 * and turns the rig after the player. In the menu it eases toward the last object tagged Player.
 * In game and tutorial scenes it bounds the tilt by the player's position and pulls the rig back
 * by an offset that depends on depth. Zoom steps the camera along the line of sight and tracks a
 * level between 1 and 10.
 */
using UnityEngine;

public class TPSCamera : MonoBehaviour {
    public float fSpeed = 0.1f;
    public GameObject trCamera;
	public GameObject KururuCamera;
    public float fSmooth = 2.0f;

    public float distance = 5.0f;
    public float height = 3.0f;

    public float tiltAroundX = 0.0f;
    public float tiltAroundY = 0.0f;

    public float mouseSpeed = 5.0f;

    float fDefaultZoomLevel = 5f;
    float fMinZoomLevel = 1f;
    float fMaxZoomLevel = 10f;
    float ZoomSpeed = 20f;
    bool IsWideView;
    float wideAngle = 50.0f;
    float NormalAngle = 45.0f;
    bool IsAirAttackCamera;

    GameObject Player;
	
	void Start(){
		SetKururuSkillCamera(false);
	}
	
	/// <summary>
	/// Exactly one of the two camera objects is active after each call.
	/// </summary>
	public void SetKururuSkillCamera(bool OnOff){
		if (OnOff) {
			KururuCamera.SetActive(true);
			trCamera.SetActive(false);
		}
		else {
			KururuCamera.SetActive(false);
			trCamera.SetActive(true);
		}
	}
	
    void Update()
    {
        Camera cam;
        bool useRotate = false;
		
        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.MENU)
        { // Camera target Change
            cam = trCamera.GetComponent<Camera>();
            useRotate = true;
        }
        else if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME || 
			     Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
        {
            cam = Camera.main;

            if (IsWideView)
            {
                // FOV rises 20 degrees per second while it is at or below wideAngle, so it can end
                // slightly above it.
                if (cam.fieldOfView <= wideAngle)
                {
                    cam.fieldOfView += Time.deltaTime * ZoomSpeed;
                }
            }
            else
            {
                if (cam.fieldOfView > NormalAngle)
                {
                    cam.fieldOfView -= Time.deltaTime * ZoomSpeed;

                    // Only happens when NormalAngle is below 45, as after SetGameEndCamera sets it
                    // to 20. The camera then also tilts up as it narrows.
                    if (cam.fieldOfView < 45.0f)
                    {
                        tiltAroundX -= Time.deltaTime * ZoomSpeed;
                    }
                }
            }
			
            if (GameOption.CameraRotation)
			{ // Camera rotate enable
                useRotate = true;
            }
        }


        if (useRotate)
        {

            if (Input.GetKey(KeyCode.RightArrow))
                tiltAroundY += 1f;
            if (Input.GetKey(KeyCode.LeftArrow))
                tiltAroundY -= 1f;

            if (Input.GetKey(KeyCode.UpArrow))
                tiltAroundX -= 1f;
            if (Input.GetKey(KeyCode.DownArrow))
                tiltAroundX += 1f;

			if (Input.GetMouseButton(1))
            { // Right Mouse Button
                tiltAroundY += Input.GetAxis("Mouse X") * mouseSpeed;
                tiltAroundX -= Input.GetAxis("Mouse Y") * mouseSpeed;
            }

            // Input tilt is limited to -20 to 39 degrees. In game scenes, LateUpdate then clamps
            // it further to ±3.
            if (tiltAroundX < -20f)
                tiltAroundX = -20f;
            if (tiltAroundX > 39f)
                tiltAroundX = 39f;
        }
    }
	
	void PrintfCameraDist()
	{
		print("fDefaultZoomLevel: " + fDefaultZoomLevel);
		// Once called, this reschedules itself every second.
		Invoke("PrintfCameraDist", 1.0f);
	}

    void LateUpdate()
    {
        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.MENU)
        {
            GameObject[] chars = GameObject.FindGameObjectsWithTag("Player");

            var targets = chars;

            // When several objects are tagged Player, the last one returned is followed.
            foreach (GameObject go in targets)
            {
                Player = go;
            }

            transform.position += fSpeed * (Player.transform.position - transform.position);
        }
        else if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME ||
                 Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
        {
			Player = CharacterManager.Player;
			if(Player)
			{
				float tiltStep = Player.transform.position.z * 0.05f;
				
				tiltAroundX += tiltStep;
				if(tiltAroundX >= 3f)
				{
					tiltAroundX = 3f;	
				}
				else if (tiltAroundX <= -3f)
				{
					tiltAroundX = -3f;
				}
				
				
				// Yaw is limited to twice the player's distance from the centre line. For example,
				// at x = 1.5 it may range over ±3 degrees, drifting 0.075 per frame against the
				// player's side.
				float camRotX = Mathf.Abs(Player.transform.position.x)*2;
				
				float yawStep = Player.transform.position.x * 0.05f;
				tiltAroundY -= yawStep;
	            if (tiltAroundY >= camRotX )
	            {
	                tiltAroundY = camRotX;
	            }
	            else if (tiltAroundY <= -camRotX)
	            {
	                tiltAroundY = -camRotX;
	            }
				
				
	            Quaternion rotation = Quaternion.Euler(tiltAroundX, tiltAroundY, 0);
	            // With time paused, deltaTime is zero, so a fixed fraction of 0.02 per frame still
	            // lets the camera ease toward its target.
	            if (Time.timeScale == 0.0f)
	            {
	                Quaternion q = Quaternion.Slerp(transform.rotation, rotation,  0.01f * fSmooth);
	                transform.rotation = q;
	            }
	            else
	            {
	                Quaternion q = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * fSmooth);
	                transform.rotation = q;
	            }
	
	            float zPos = Player.transform.position.z;
				
				float sub1, sub2;
				// Targets in front pull the camera harder. For example, z = 4 gives an offset of
				// (0, -0.8, 2), while z = -4 gives (0, 0.4, -0.8). The rig then closes a fraction
				// fSpeed of the gap each frame.
				if(zPos > 0.0f)
				{
					sub1 = zPos * 0.2f;
					sub2 = zPos * 0.5f;
				}
				else
				{
					sub1 = zPos * 0.1f;
					sub2 = zPos * 0.2f;
				}
				
	            Vector3 addPosition = new Vector3(0.0f, -sub1, sub2);
	            transform.position += fSpeed * (Player.transform.position - transform.position - addPosition);
			}
        }
    }

    void ApplayPosion(Vector3 vLookDir)
    {
        if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.MENU)
        {
           trCamera.GetComponent<Camera>().transform.position += vLookDir;
        }
        else if (Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.GAME ||
			Singleton<SceneManager>.Instance.SceneType == SceneManager.SCENE.TUTORIAL)
        {
			Camera.main.transform.position += vLookDir;
        }
    }

    public void Zoom(float delta, bool smooth)
    {
		// Unit vector from the camera toward the rig. A positive delta moves the camera one unit
		// back along it, and a negative delta moves it one unit forward.
		Vector3 direction = transform.position - Camera.main.transform.position;
        direction.Normalize();
        if (delta > 0.0f)
        {
            // The bound is checked before stepping, so a smooth delta can carry the level past 10
            // or below 1.
            if (fDefaultZoomLevel < fMaxZoomLevel)
            {
                ApplayPosion(-direction);
				if (smooth)
				{
					fDefaultZoomLevel += delta;
				}
				else
				{
					fDefaultZoomLevel++;
				}
            }
        }
        else
        {
            if (fDefaultZoomLevel > fMinZoomLevel)
            {
                ApplayPosion(direction);

				if (smooth)
				{
					fDefaultZoomLevel += delta;
				}
				else
				{
					fDefaultZoomLevel--;
				}
            }
        }
    }

    public void SetWideCamera(float angle)
    {
        wideAngle = angle;
        IsWideView = true;
    }

    public void SetNormalCamera()
    {
        IsWideView = false;
    }

    public void SetGameEndCamera()
    {
        NormalAngle = 20.0f;
    }
}
