/*
 * Runs the tutorial as a numbered sequence of table steps. InitScene switches to infinity mode,
 * loads TutorialData and opens the first step. Next advances the ID, shows its text, highlights
 * one UI element and prepares the step's target, such as a move marker or a mob. Each frame,
 * Update checks the current step's completion rule and calls ClearStep, which removes a move
 * marker and advances. Button handlers and IncRepeatValue feed progress in from gameplay.
 */
using UnityEngine;


public class TutorialScene : Singleton<TutorialScene> {
	public GameObject[] TargetUIList;
	/// <summary>
	/// Values 1 to 6 index TargetUIList directly, so it needs at least seven entries. Slot 0 is
	/// never touched.
	/// </summary>
	public enum UITYPE
	{
		MOVE = 1,
		FIRE,
		CHANGE_WEAPON,
		ROLL,
		MOA,		
		SKILL,
		MAX
	}

	public enum TUTORIAL_TYPE
	{
		MENT = 1,
		MOVE,
	    FIRE,		
		ATTACK,
		CHANGE_WEAPON,
		ROLL,
		MOA,
		SKILL,
		FINISH,
		/// <summary>
		/// USE_SKILL shares SKILL's value 8, and USE_MOVE_WHILE_FIRE follows it as 9, the same
		/// value as FINISH. A uint content type cannot tell these apart.
		/// </summary>
		USE_SKILL = SKILL,
		USE_MOVE_WHILE_FIRE
	}

	private const uint TUTORIAL_CLEAR = 100135;

	public GameObject Anchor_Tutorial;
	public UILabel LabelTitle;	
	public UILabel LabelText;
	public GameObject LabelTouch;

	public GameObject BtnExit;
	public GameObject BtnNext;

	public GameObject BtnRePlay;
	public GameObject BtnLobbyHome;

	public GameObject Eff_Tutorial_MoveTarget;
	private GameObject Target;
	private GameObject Player;
	private uint step;
	private uint CurrentTutoID;
	private uint AccumRepeatCnt;
	GameObject[] MoaTarget = new GameObject[4];
	bool IsUseSkill;	
	
	private bool AutoAttackCheck = true;
	private bool NoDeadMode = true;
	
	private bool TouchPad = true;
	
	// Use this for initialization
	void Start () {
		BtnRePlay.SetActive(false);
		BtnLobbyHome.SetActive(false);
	}
	
	public void InitScene()
	{		
		// Infinity mode makes SpawnManager ignore the map's resource ID when choosing rows and
		// prefabs.
		GamePlay.InfinityMode = true;
		GamePlay.Instance().IsGamePlaying = true;
		
		SingletonCShap<TutorialData>.Instance.Load();
		GamePlay.Instance().CurrentEquipMoaCnt = 3;
		Next();
	}
	
	// Update is called once per frame
	void Update () {
		
		uint contentType = SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);		
				
		if(contentType == (uint)TUTORIAL_TYPE.MOVE)
		{		
			Vector3 playerPos = CharacterManager.Player.transform.position;
			float distance = Vector3.Distance(playerPos, Target.transform.position);
			// The move step clears once the player is within 1.2 units of the marker.
			if (distance < 1.2f)
            {			
				ClearStep();
				// SE
				Singleton<SoundManager>.Instance.OnTutorialMove();
			}
		}
		
		//FIRE or ROLL - Repeat
		else if(contentType == (uint)TUTORIAL_TYPE.FIRE || contentType == (uint)TUTORIAL_TYPE.ROLL)
		{
			uint repeatCnt = SingletonCShap<TutorialData>.Instance.GetRepeat(CurrentTutoID);
			// FIRE and ROLL steps clear once IncRepeatValue has added up to the table's repeat
			// count.
			if(AccumRepeatCnt >= repeatCnt)
			{
				ClearStep();
			}
		}
		else if(contentType == (uint)TUTORIAL_TYPE.ATTACK)
		{
			if(Target.GetComponent<MobScript>().IsDying || Target.GetComponent<MobScript>().IsDead)
			{
				ClearStep();
			}
		}
		else if(contentType == (uint)TUTORIAL_TYPE.SKILL)
		{
			// A destroyed target compares as null here. The step then clears on skill use alone.
			if(Target)
			{
				if(Target.GetComponent<MobScript>().IsDying || Target.GetComponent<MobScript>().IsDead)
				{
					if(IsUseSkill == true)
					{
						ClearStep();	
					}
				}
			}
			else
			{
				if(IsUseSkill == true)
				{
					ClearStep();	
				}
			}
		}
	}
	
	void OnGUI()
	{
	}
	
	void Next()
	{
		step++;
		// Step IDs start at 10001, because step begins at 0 and is incremented first.
		CurrentTutoID = 10000 + step;
		
		LabelTitle.text = "[" + SingletonCShap<TutorialData>.Instance.GetTitle(CurrentTutoID) + "]";
		LabelText.text = SingletonCShap<TutorialData>.Instance.GetMessage(CurrentTutoID);
		
		uint targetUI = SingletonCShap<TutorialData>.Instance.GetTargetUI(CurrentTutoID);
		for (int i = 1; i < (int)UITYPE.MAX; i++) {
			if(targetUI == i) {
                TargetUIList[i].GetComponent<GUI_SelectEffect>().SetSelect(true);	
            }
			else {
                TargetUIList[i].GetComponent<GUI_SelectEffect>().SetSelect(false);
            }
		}

		uint contentType = SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);
        // Message steps show the tap prompt and also advance on their own after the table's wait,
        // in seconds.
        if (contentType == (uint)TUTORIAL_TYPE.MENT) {
            LabelTouch.SetActive(true);
            BtnNext.SetActive(true);
            uint autoNext = SingletonCShap<TutorialData>.Instance.GetNextTime(CurrentTutoID);
            Invoke("InvokeNext", autoNext);
        }
		else {
            LabelTouch.SetActive(false);
            BtnNext.SetActive(false);
        }
		
		if(contentType == (uint)TUTORIAL_TYPE.MOVE)
		{
			Init_Move();
		}
		else if(contentType == (uint)TUTORIAL_TYPE.ATTACK)
		{
			Init_Attack();
		}
		else if(contentType == (uint)TUTORIAL_TYPE.CHANGE_WEAPON)
		{
			int targetID = (int)SingletonCShap<TutorialData>.Instance.GetTargetID(CurrentTutoID);
		}
		else if(contentType == (uint)TUTORIAL_TYPE.MOA)
		{			
			Init_Moa();								
		}
		else if(contentType == (uint)TUTORIAL_TYPE.SKILL)
		{			
			Init_Skill();								
		}
		else if(contentType == (uint)TUTORIAL_TYPE.FINISH)
		{			
			BtnRePlay.SetActive(true);
			BtnLobbyHome.SetActive(true);
			
			if(Singleton<MissionManager>.Instance)
			{
				// Counts the tutorial as cleared for missions, when a MissionManager exists.
				Singleton<MissionManager>.Instance.IncCondValueCnt(TUTORIAL_CLEAR, 1, true);	
			}
		}
	}
	
	void InvokeNext()
	{
		Next();
	}
	
	public void ChangeWeapon()
	{
		// Ignored unless the current step is the weapon-change step. That keeps the change from
		// skipping other steps.
		uint contentType = SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);
		if(contentType != (uint)TUTORIAL_TYPE.CHANGE_WEAPON)
		{
			return;
		}		
		
		CharacterManager.Player.GetComponent<Character>().ChangeWeapon();
		Next();
	}
	
	public void ClearStep()
	{		
		uint contentType = SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);
		if(contentType == (uint)TUTORIAL_TYPE.MOVE)
		{
			Destroy(Target);
		}
		
		// The count restarts at zero so that the next repeat step starts empty.
		AccumRepeatCnt = 0;
		Next ();		
	}
	
	void Init_Move()
	{
		Vector3 targetPos = SingletonCShap<TutorialData>.Instance.GetPosition(CurrentTutoID);
		CreateMoveTargetEff(targetPos);
	}
	
	void Init_Attack()
	{
		Vector3 targetPos = SingletonCShap<TutorialData>.Instance.GetPosition(CurrentTutoID);
		uint mobIndex = SingletonCShap<TutorialData>.Instance.GetTargetID(CurrentTutoID);
		GameObject mobPrefab = SceneManager.GetSpawnManagerScript().MobObjectArray[mobIndex];
        Target = (GameObject)GameObject.Instantiate(mobPrefab, targetPos, Quaternion.identity);
		Target.GetComponent<MobScript>().MobIndex = (int)mobIndex;
        Target.GetComponent<MobScript>().InitMonster();
		Target.GetComponent<MobScript>().OnSpawn();
	}
	
	void Init_Moa()
	{
		Vector3[] targetPos = new Vector3[4];
		
		targetPos[0] = new Vector3(-3f, 0.1f, 0f);
		targetPos[1] = new Vector3(3f, 0.1f, 0f);
		targetPos[2] = new Vector3(0f, 0.1f, 3f);
		targetPos[3] = new Vector3(0f, 0.1f, -3f);
		
		// Four copies of prefab 1 are placed 3 units from the origin on each side. Target ends up
		// referring to the last one.
		for(int i = 0; i < 4; i++)
		{
			GameObject mobPrefab = SceneManager.GetSpawnManagerScript().MobObjectArray[1];
	        Target = (GameObject)GameObject.Instantiate(mobPrefab, targetPos[i], Quaternion.identity);
			Target.GetComponent<MobScript>().MobIndex = 1;
	        Target.GetComponent<MobScript>().InitMonster();
			Target.GetComponent<MobScript>().OnSpawn();	
		}
	}
	
	void Init_Skill()
	{
		Vector3 targetPos = SingletonCShap<TutorialData>.Instance.GetPosition(CurrentTutoID);
		uint mobIndex = SingletonCShap<TutorialData>.Instance.GetTargetID(CurrentTutoID);
		GameObject mobPrefab = SceneManager.GetSpawnManagerScript().MobObjectArray[mobIndex];
        Target = (GameObject)GameObject.Instantiate(mobPrefab, targetPos, Quaternion.identity);
		Target.GetComponent<MobScript>().MobIndex = (int)mobIndex;
        Target.GetComponent<MobScript>().InitMonster();
		// HP is raised to 1000 after InitMonster, and the mob is counted as a boss.
		Target.GetComponent<MobScript>().HP = 1000f;
		Target.GetComponent<MobScript>().OnSpawn();
		
		GamePlay.Instance().IncBossCount();
	}

	public void CreateMoveTargetEff(Vector3 pos)
	{
		Target = (GameObject)GameObject.Instantiate(Eff_Tutorial_MoveTarget, pos, Eff_Tutorial_MoveTarget.transform.rotation);
	}
	
	public void OnClickPopup()
	{		
		uint contentType = SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);
		
		if(contentType != (uint)TUTORIAL_TYPE.MENT)
		{
			return;
		}
		
		// Cancelling the pending auto-advance keeps it from skipping the following step.
		CancelInvoke("InvokeNext");
		Next();
	}
	
	public void IncRepeatValue(TUTORIAL_TYPE type, uint cnt)
	{
		uint contentType = SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);
		// Progress counts only toward a step of the same type.
		if(contentType == (uint)type)
		{
			AccumRepeatCnt += cnt;
		}
	}
	
	public uint GetCurrentTutoID()
	{
		return CurrentTutoID;
	}
	
	public uint GetCurrentType()
	{
		return SingletonCShap<TutorialData>.Instance.GetContentType(CurrentTutoID);
	}
	
	public void SetUseSkill(bool use)
	{
		IsUseSkill = use;
	}
}
