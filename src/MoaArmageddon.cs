/*
 * Runs a wide-area item attack. OnAttack sets the item manager's Moa state to Destroy, hits "Mob"
 * targets around this transform, shakes the camera and vibrates.
 */
using UnityEngine;

public class MoaArmageddon : MonoBehaviour
{
	void Start ()
	{
	}

	void Update()
	{

	}

	void OnAttack()
	{
		if (SceneManager.ItemManager)
		{
			SceneManager.GetItemManagerScript().eMoaState = ItemManager.Moa_State.Destroy;
        }

        if (SceneManager.EffectManager)
        {
            SceneManager.GetEffectManagerScript().OnItemEffectMoaArmageddon(transform);
        }

		Util.WideBlowupAttack(transform.position,
								"Mob",
								30.0f,
								0, 
								0,
								200.0f,
								true,
								true);

		if(SceneManager.GUIManager)
		{		
			SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.5f);
		}
		
		if (GameOption.Vibrate && GameOption.Mobile)
		{
			Handheld.Vibrate();
		}		

		// End is set by name through Invoke, so the Destroy state lasts 0.1 seconds.
		Invoke("SetEndMoaArmageddon", 0.1f);
	}
	
	void SetEndMoaArmageddon()
	{
		if (SceneManager.ItemManager)
		{
			SceneManager.GetItemManagerScript().eMoaState = ItemManager.Moa_State.End;
		}
	}
}
