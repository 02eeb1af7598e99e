/*
 * Runs one meteoroid trap. After StartTime it shows a warning effect and sound at a random ground
 * point; after SpawnTime more it appears above that point and falls diagonally. On reaching the
 * ground it damages players and mobs within SplashRange and destroys itself. MapManager sets the
 * public fields before calling InitMeteoroid.
 */
using UnityEngine;

public class MeteoroidScript : MonoBehaviour { 

	public	float	StartTime;
	public	float	SplashRange;
	public	int		Damage;
	public	float	MoveSpeed{ get; set; }

	public	float	SpawnTime = 2.0f;

	bool		IsSpawning;

	Vector3		vMoveDir = Vector3.zero;

	Vector3		StartPos;
	Vector3		FinishPos;

	// Use this for initialization
	void Start(){

	}

	public void InitMeteoroid()
	{
		transform.gameObject.SetActive( false );
		Invoke( "InvokeMeteoridStart", StartTime );

		float	fScope = 6.0f;
		// Example: FinishPos (2,0,-3) gives StartPos (7,10,-8), so the meteoroid falls from 10
		// units up, offset toward +x and -z.
		FinishPos.x = Random.Range( -fScope, fScope );
		FinishPos.y = 0.0f;
		FinishPos.z = Random.Range( -fScope, fScope );

		StartPos.x = FinishPos.x + 5.0f;
		StartPos.y = 10.0f;
		StartPos.z = FinishPos.z - 5.0f;
	}

	void InvokeMeteoridStart()
	{
		// IsSpawning stops Update from moving the object during the warning period.
		IsSpawning = true;

		if ( SceneManager.EffectManager )
		{
			SceneManager.GetEffectManagerScript().OnEff_SpawnTriggerMeteoroid( FinishPos );
		}

        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnSpawnTriggerMeteoroid( FinishPos );
        }

		Invoke( "InvokeFalling", SpawnTime );
	}

	void InvokeFalling()
	{
		IsSpawning = false;
		transform.gameObject.SetActive( true );  

		transform.gameObject.transform.position = StartPos;
		
		// The direction is normalized, so MoveSpeed alone sets the fall speed.
		vMoveDir = FinishPos - StartPos;
		vMoveDir.Normalize();

		// Start and finish always differ by (-5,-10,5), so the direction is never zero here. Slerp
		// with t 1 sets the look rotation outright.
		if( vMoveDir != Vector3.zero )
			transform.rotation = Quaternion.Slerp( transform.rotation, Quaternion.LookRotation(vMoveDir), 1 );

        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnMeteoroidFalling(transform.position);
        }
	}

	void Update () {

		if( IsSpawning )
			return;

		// 시간정지모드
        if (SceneManager.ItemManager)
        {
            // In the Cool state the speed drops to zero and nothing here restores it, so the
            // meteoroid stays put from then on.
            if (SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Cool)
            {
                MoveSpeed = 0.0f;
            }

            if ( SceneManager.GetItemManagerScript().eMoaState == ItemManager.Moa_State.Destroy)
            {
                Destroy(transform.gameObject);
            }
        }

		// It keeps falling while above y 0; the first frame at or below ground explodes. The
		// impact can therefore lie slightly below FinishPos, depending on the step size.
		if( transform.position.y > 0.0f )
		{
            transform.position += ( vMoveDir * Time.deltaTime * MoveSpeed );
		}
		else
		{
			Explositon();  
		}
	}

	void Explositon()
	{
		// 사운드
        if (SceneManager.SoundManager)
        {
            SceneManager.GetSoundManagerScript().OnTrapExplosion(transform);
        }
		
		// 화면 쉐이크
        if (SceneManager.GUIManager)
        {
            SceneManager.GUIManager.GetComponent<CameraShake>().OnShake(0.5f);
        }

		// 폭발유닛 폭발력        : 넓은 범위, + 데미지 피해
        Util.WideBlowupAttack( transform.position, "Mob", SplashRange, 0, 0, Damage * 0.1f );

        // The mob call passes a tenth of Damage where the player call passes all of it, e.g.
        // Damage 50 gives 5 and 50.
        Util.WideBlowupAttack(transform.position, "Player", SplashRange, 0.0f, 0, Damage);

		if ( SceneManager.EffectManager )
		{
			// The explosion effect uses FinishPos, while the earthquake uses the actual landing
			// position.
			SceneManager.GetEffectManagerScript().OnEff_Trigger_Meteroroid_Explotion( FinishPos );
			SceneManager.GetEffectManagerScript().OnEff_EarthQuake( transform.position, 5.0f );
		}

		Destroy( transform.gameObject );
	}

}
