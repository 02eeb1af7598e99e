/*
 * Kururu's satellite skill. InitSkill3 spawns the satellite and finds its emitter and control
 * bones. OnSkill3Control makes Update pin the character to the control bone. OnSkill3Shooting
 * attaches a beam and starts two self-restarting coroutines: one deals splash damage and the other
 * replays the shot sound. Each frame, Update re-aims the emitter at the target set by UpdateSkill
 * and moves the beam with it. OnSkill3Finish stops both loops, and DisableControl or DestroySkill3
 * removes the satellite and resets the character's position.
 */
using UnityEngine;
using System.Collections;

public class Kururu : KeronScript 
{
    public GameObject Kururu_Skill_Satellite_Ani;
    public float SkillDamage = 190f;
    public float SkillSplashRange = 3f;

    GameObject Target;
    GameObject goSatellite;
    Transform satellite_EF01;
    Transform Control_Dummy;
    GameObject Kururu_Beam;
    bool EnableControl;
    bool EnableShot;
    Vector3 vTargetDir;
		
	void Start () {
	}

    public override void InitType() {
	
	    Character Char = GetComponent<Character>();
        if(Char) {
            Char.CharacterType = (int)CharacterData.CHAR_TYPE.KURURU;
        }

        // This uses the same level scaling as the other characters: base 190 at level 3 gives 190
        // + 190 / 30 × 3 = 209.
        LevelDamage = SkillDamage + SkillDamage / 30f * GamePlay.Instance().GetPlayerLevel();
	}

    public override void InitSpecial() {

        // Magnetic Mode !!!
        SpecialMagnetic = true;
        // The magnetic flag is set both on this script and in the shared GamePlay state.
        GamePlay.Instance().KururuMagneticMode = true;
    }

	void Update () {

        if(EnableShot) {
	        if(satellite_EF01 && Kururu_Beam) {
	            SetRotateTarget();

	            Kururu_Beam.transform.position = satellite_EF01.position;
	            Kururu_Beam.transform.rotation = satellite_EF01.rotation;
	        }
        }

        // Copying Control_Dummy's pose every frame makes the character ride the satellite while
        // control is on.
        if(EnableControl) {
            transform.position = Control_Dummy.position;
            transform.rotation = Control_Dummy.rotation;
        }
    }

    IEnumerator UpdateKururuAttack()
    {
        // The wait comes first, so the first hit lands half a second after shooting starts.
        yield return new WaitForSeconds(0.5f);

        RaycastHit hit;
        // The ray follows the last direction stored by SetRotateTarget, and only hits tagged Mob
        // trigger splash damage around the hit point.
        if(Physics.Raycast(satellite_EF01.position, vTargetDir, out hit)) {
            if(hit.collider.tag == "Mob") {
                Util.SplashAttack(hit.point, "Mob", LevelDamage, SkillSplashRange, 0, Target, false);
            }
        }

        if(hit.collider && hit.collider.transform.gameObject) {
            SceneManager.GetEffectManagerScript().OnEff_SkillBullet_Hit(CharacterData.CHAR_TYPE.KURURU, hit.collider.transform.position);
        }

        // The coroutine restarts itself by name, so StopCoroutine with the same string in
        // OnSkill3Finish can end the loop.
        StartCoroutine("UpdateKururuAttack");
	}

    IEnumerator UpdateKururuSound()
    {
        yield return new WaitForSeconds(2f);

        SceneManager.GetSoundManagerScript().OnSkillShot((int)CharacterData.CHAR_TYPE.KURURU, transform);
        // This replays the shot sound every two seconds until it is stopped by name.
        StartCoroutine("UpdateKururuSound");
	}
    
    void DisableControl()
    {
        EnableControl = false;
        SceneManager.GetCameraManagerScript().TPSCamera.GetComponent<TPSCamera>().SetKururuSkillCamera(false);

        Destroy(goSatellite);

        Vector3 vOriginPos;
        // The character is moved to the position GetDownPick returns for its current location,
        // leaving the satellite pose behind.
        GetComponent<GameEntity>().GetDownPick(transform.position, out vOriginPos);
        transform.position = vOriginPos;
    }

    public override void UpdateSkill(GameObject go)
    {
        Target = go;
    }

    public override void InitSkill3(int WeaponIndex)
    {
        // The satellite is spawned at the character's local position, then lowered 4 units and
        // turned 180 degrees about world up.
        goSatellite = (GameObject)Instantiate(Kururu_Skill_Satellite_Ani, transform.localPosition, Kururu_Skill_Satellite_Ani.transform.localRotation);
        if(goSatellite) {
            Vector3 newPos = new Vector3(goSatellite.transform.position.x, goSatellite.transform.position.y - 4f, goSatellite.transform.position.z);
            goSatellite.transform.position = newPos;

            // satellite_EF01 is the origin of the beam and the raycast, and Control_Dummy supplies
            // the pose that Update copies, so both must be found before shooting or control
            // begins.
            satellite_EF01 = goSatellite.transform.FindChild("satellite_Bone01/satellite_EF01");
            if(satellite_EF01 == null) {
                print("ERROR - satellite_EF01 is null !!!!");
            }

            Control_Dummy = goSatellite.transform.FindChild("satellite_Bone01/satellite_Bone02/Control_Dummy");
            if(Control_Dummy == null) {
                print("ERROR - satellite_Bone02 is null !!!!");
            }
        }

        goSatellite.transform.Rotate(Vector3.up, 180f, Space.World);

        SceneManager.GetEffectManagerScript().OnSkill3Ready((int)CharacterData.CHAR_TYPE.KURURU, transform);
    }

    public override void DestroySkill3()
    {
        EnableControl = false;
        SceneManager.GetCameraManagerScript().TPSCamera.GetComponent<TPSCamera>().SetKururuSkillCamera(false);

        Destroy(goSatellite);

        Vector3 vOriginPos;
        GetComponent<GameEntity>().GetDownPick(transform.position, out vOriginPos);
        transform.position = vOriginPos;
    }

    void OnSkill3Shooting()
    {
        Kururu_Beam = SceneManager.GetEffectManagerScript().GetEff_KururuSkill3Beam(satellite_EF01);
	    SceneManager.GetSoundManagerScript().OnSkillShot((int)CharacterData.CHAR_TYPE.KURURU, transform);

        EnableShot = true;
        StartCoroutine("UpdateKururuAttack");
        StartCoroutine("UpdateKururuSound");
    }

    void OnSkill3Control()
    {
        EnableControl = true;
        SceneManager.GetCameraManagerScript().TPSCamera.GetComponent<TPSCamera>().SetKururuSkillCamera(true);
        SceneManager.GetCameraManagerScript().OnWideCamera(50f);
    }

    void OnSkill3Finish()
    {
        // Stopping the coroutines by the same strings used to start them halts both loops before
        // they restart.
        StopCoroutine("UpdateKururuSound");
        StopCoroutine("UpdateKururuAttack");
        EnableShot = false;

        // The normal camera returns only when no boss remains.
        if(GamePlay.Instance().BossCount <= 0) {
            SceneManager.GetCameraManagerScript().OnNormalCamera();
        }
	    SceneManager.GetSoundManagerScript().OnSkillFinish((int)CharacterData.CHAR_TYPE.KURURU, transform);
    }

    public void SetRotateTarget()
    {
        Vector3 vAimPosition = Vector3.zero;
        if(Target) {

            vAimPosition = Target.transform.position + Target.GetComponent<GameEntity>().HitPos;

	        // vTargetDir is refreshed only while a target exists, so without one the attack keeps
	        // using the last direction.
	        vTargetDir = vAimPosition - satellite_EF01.position;
	        Debug.DrawRay(satellite_EF01.position, vTargetDir, Color.yellow);

            // Slerp clamps t to 1, so the emitter turns straight to face the target each frame.
            Quaternion DestRot = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vTargetDir), 5f);
            satellite_EF01.rotation = DestRot;
        }
    }
}
