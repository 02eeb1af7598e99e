/*
 * Drives a companion that follows the player, chooses mob targets, attacks and fires its mercenary
 * skills. InitFriend runs InitBase, reads grade and level from GamePlay, and writes skill indices
 * and in-use flags into the shared SubChar and UseSkillList tables keyed by Index; EndSkill clears
 * those flags. Each frame Update first returns early while dead, dropping, escaping, dying or
 * while the player is down. It then runs CheckSkill, target selection and distance checks that set
 * IsMove and IsAttack, and finally picks Attack, Move or Idle. A coroutine started in Awake keeps
 * the friend inside the map bounds.
 */
using UnityEngine;
using System.Collections;

public class FriendScript : Character {
	public int Index;
	/// <summary>
	/// Seconds spent continuously out of range. IsDelayTime adds to it, and both distance checks
	/// reset it to zero once back in range, so the player and target checks share one counter.
	/// </summary>
	private float fAccumTime = 0.0f;
	/// <summary>
	/// Wait before starting to move, set by SetAttackType: 0.5 for AtkType 0 and 1, 0.2 for type 2,
	/// and left at 0 for any other type.
	/// </summary>
	private float DelayTime = 0.0f;
	private int AtkType;	//공격방식.
	
	public uint Grade;
	public uint Level;
	
	public bool IsDouble { get; set; }
	public bool IsFriendSkilling = false;
	/// <summary>
	/// Set once the friend in slot 1 fires its skill, so that friend uses its active skill at most
	/// once for the life of this component.
	/// </summary>
	bool IsUseFriendMercenarySkill = false;
	
    void Awake() {
		// Started by name; UpdateFriend starts a fresh copy of itself after each wait, so it keeps
		// running for the life of the object.
		StartCoroutine("UpdateFriend");
		IsDouble = false;
	}
	void Start() {
		// The grade goes into a static shared value, so the last friend to run Start decides it.
		SceneManager.item_pullPower = (int)Grade;
	}
	
	public void InitBase() {
		IsPlayer = false;
		
		// Lets the attached KeronScript subclass set CharacterType before InitCharacter and the HP
		// and attack-type lookups below read it.
		KeronScript kScript = 	GetComponent<KeronScript>();
		if( kScript ) { kScript.InitType(); }
		
		float fScale = GameOption.CharacterScale;
		InitCharacter( fScale );
		MaxHP = CharacterData.Instance().Character[CharacterType].MaxHP;
		HP = MaxHP;
		
		SetAttackType();
		
		// World-space radius uses the x scale only, e.g. radius 0.5 at scale 2 gives 1.0.
		CollRadius = GetComponent<SphereCollider>().radius* transform.localScale.x;
		
		SetShadow();
	}
	
	/// <summary>
	/// Uses the same gates as InitFriend: the passive flag needs grade 2 or more, the active flag
	/// needs grade 3 or more, and an index of -1 means no skill.
	/// </summary>
	public void EndSkill() {
		if( Grade >= 2 && GamePlay.Instance().SubChar[Index].PassiveSkillIndex != -1 ) {
			GamePlay.Instance().UseSkillList[Index, GamePlay.Instance().SubChar[Index].PassiveSkillIndex] = false;
		}
		if( Grade >= 3 && GamePlay.Instance().SubChar[Index].ActiveSkillIndex != -1 ) {
			GamePlay.Instance().UseSkillList[Index, GamePlay.Instance().SubChar[Index].ActiveSkillIndex] = false;
		}
	}
	
	public void InitFriend() {
		InitBase();
		
		// Grade gates the skills below: 2 or more unlocks the passive skill, 3 or more the active
		// one.
		Grade = GamePlay.Instance().GetMercenaryGrade( Index );
		Level = GamePlay.Instance().GetMercenaryLevel( Index );
		
		KeronScript kScript = 	GetComponent<KeronScript>();
		if( kScript ) {
			kScript.InitSpecial();
			kScript.AttackPowerRate = GamePlay.Instance().GetAttackPowerRate( Grade, Level );
		}
		
		if( Grade >= 2 ) {
			GamePlay.Instance().SubChar[Index].PassiveSkillIndex = CharacterData.Instance().Character[CharacterType].PassiveSkillIndex;
		}
		if( Grade >= 3 ) {
			GamePlay.Instance().SubChar[Index].ActiveSkillIndex = CharacterData.Instance().Character[CharacterType].ActiveSkillIndex;
		}
		
		// Marks the passive as in use and triggers the fast fury time passive through the skill
		// manager.
		if( GamePlay.Instance().SubChar[Index].PassiveSkillIndex != -1  && Grade >= 2 ) {
			GamePlay.Instance().UseSkillList[Index, GamePlay.Instance().SubChar[Index].PassiveSkillIndex] = true;	
			SceneManager.GetSkillManagerScript().OnPassive_FastFuryTime((int)SkillManager.SKILL.FAST_FURYTIME);
		}
		
		int SkillIndex = (int)SkillManager.SKILL.HP_UPGRADE;
		// If this slot has the HP upgrade flag set, the player's max HP is recalculated.
		if( GamePlay.Instance().UseSkillList[Index, SkillIndex]	 ) {
			CharacterManager.Player.GetComponent<Player>().SetMaxHP();
		}
		
		if( GamePlay.Instance().SubChar[Index].ActiveSkillIndex != -1 ) {
			// UpdateActiveSkill compares AccumSkillCoolTime against this cooldown.
			GamePlay.Instance().SubChar[Index].SkillCoolTime = SkillData.Instance().GetCoolTimeByIndex(Index,GamePlay.Instance().SubChar[Index].ActiveSkillIndex);
			if( GamePlay.Instance().SubChar[Index].ActiveSkillIndex == (int)SkillManager.SKILL.KERORO_PLATON && CharacterType == 17 && SceneManager.CharacterManager ) {
				SceneManager.GetCharacterManagerScript().InitKeroroPlaton( Index );
			}
			
			// Only a friend whose IsDouble is false asks the character manager for a double.
			if( GamePlay.Instance().SubChar[Index].ActiveSkillIndex == (int)SkillManager.SKILL.DOUBLE_MERCENARY && Grade >= 3 && !IsDouble && SceneManager.CharacterManager ) {
				SceneManager.GetCharacterManagerScript().InitDoubleMercenary( Index, "Double", CharacterType, Grade );
			}
		}
	}
	
	void SetAttackType () {
		AtkType = CharacterData.Instance().Character[CharacterType].AtkType;
		if( AtkType == 0 ) { 		DelayTime = 0.5f;	}
		else if( AtkType == 1 ) { 	DelayTime = 0.5f;	}
		else if( AtkType == 2 ) { 	DelayTime = 0.2f;	}
	}
	
	/// <summary>
	/// Does nothing when there is no active skill, when the player is dying or dead, or when the
	/// final boss is dead. Otherwise it starts the skill for its UseTime seconds and resets the
	/// cooldown accumulator.
	/// </summary>
	void OnSkill() {
		if( GamePlay.Instance().SubChar[Index].ActiveSkillIndex == -1 ) {
			return;
		}
		
		if( CharacterManager.Player )
		{
			if( CharacterManager.Player.GetComponent<GameEntity>().IsDying ||
				CharacterManager.Player.GetComponent<GameEntity>().IsDead )
			{
				return;
			}
		}
		
		if( GamePlay.Instance().FinalBossDead ) {
			return;
		}
		
		if( SceneManager.SkillManager ) {
			int SkillIndex = GamePlay.Instance().SubChar[Index].ActiveSkillIndex;
			float fDuration = SkillData.Instance().Skill[SkillIndex].UseTime;
			SceneManager.GetSkillManagerScript().OnActiveSkillStart( Index, SkillIndex, fDuration );
			IsFriendSkilling = true;
			
			GamePlay.Instance().SubChar[Index].AccumSkillCoolTime = 0.0f;
			// IsFriendSkilling stays true until this fires, which keeps UpdateActiveSkill from
			// building cooldown during the skill.
			Invoke("OnSkillEnd", fDuration);
		}
	}
	void OnSkillEnd() {
		int SkillIndex = GamePlay.Instance().SubChar[Index].ActiveSkillIndex;
		SceneManager.GetSkillManagerScript().OnActiveSkillEnd( Index, SkillIndex );
		IsFriendSkilling = false;
	}
	
	/// <summary>
	/// Needs CreateLabel to have run first, because UpdateLabel writes to LabelTxt.
	/// </summary>
	void DisplayDebugInfo() {
		string debugStr;
		if(eMoveState == MOVESTATE.COL_ENTITY) 	{ debugStr = "COL_ENTITY"; 		}
		else if(eMoveState == MOVESTATE.MOVE_TO_PLAYER) 	{ debugStr = "MOVE_TO_PLAYER"; 	}
		else if(eMoveState == MOVESTATE.COL_BUILDING) 	{ debugStr = "COL_BUILDING"; 	}
		else 										{ debugStr = null; 				}
		
		UpdateLabel(true, debugStr);
		Util.DrawForwardRay( transform, Color.green );
		Util.DrawMoveToRay( transform, vMovePos );
		Util.DrawCollMovePosRay( transform, CollMovePos );	
	}
	
	/// <summary>
	/// Slot 0 fires its skill on a cooldown timer. Slot 1 adds frame time to a shared timer and
	/// fires once when IsUsingFriend is set. Any other index does nothing.
	/// </summary>
	void CheckSkill()
	{
		if( Index == 0 ) {
			UpdateActiveSkill();
		}
		
		else if( Index == 1 ) {
			// The shared timer counts every frame, even after the skill has fired.
			GamePlay.Instance().AccumTimeFriendMerc += Time.deltaTime;
			if( GamePlay.Instance().IsUsingFriend && !IsUseFriendMercenarySkill ) {
				OnSkill();
				IsUseFriendMercenarySkill = true;
			}
		}
	}
	
	void UpdateActiveSkill() {
		GameObject goPlayer = CharacterManager.Player;
		// Cooldown builds only while not skilling, outside the result scene, at grade 3 or more,
		// and while the player exists and is alive. The test is strict, so with a 10 second
		// cooldown the skill fires on the first frame past 10.
		if(!IsFriendSkilling && !GamePlay.Instance().ResultScene && Grade >= 3) {
			if( goPlayer )
			{
				if( goPlayer.GetComponent<GameEntity>().IsDying == false &&
					goPlayer.GetComponent<GameEntity>().IsDead == false )
				{					
					GamePlay.Instance().SubChar[Index].AccumSkillCoolTime += Time.deltaTime;
				}
			}
			
			if( GamePlay.Instance().SubChar[Index].AccumSkillCoolTime > GamePlay.Instance().SubChar[Index].SkillCoolTime ) {
				OnSkill();
			}
		}
	}
	
	public override void Update() {
		if( IsDead ) {
			return;
		}
		
		// While the drop clip plays the friend does nothing else; once the clip ends it loops the
		// idle clip.
		if( IsDrop ) {
			if( animation.IsPlaying( _dropClipName ) == false ) {
				SetPlayAnimation( _idleClipName, true, 0.0f );
				IsDrop = false;
			}
			return;
		}
		if( IsEscape ) {
			return;
		}
		
		// Dead runs once the death clip has finished, and Dead also destroys the object.
		if( IsDying ) {
			if( animation.IsPlaying( _deathClipName ) == false ) {
				Dead();
			}
			return;
		}
		
		GameObject player = CharacterManager.Player;
		
		if( player )
		{
			if( player.GetComponent<GameEntity>().IsDying ||
				player.GetComponent<GameEntity>().IsDead )
			{
				Idle();
				return;
			}
		}
		
		// Skills are checked before the blowup early return, so cooldown keeps counting during a
		// blowup.
		CheckSkill();
		
		if( IsBlowup ) 	{ Blowup(); return;	}
		
		if( GameOption.AutoAttackFriend )
		{
				// A double copies the target of the friend in slot 0 instead of searching; others
				// take the closest Mob-tagged object.
				if( IsDouble ) {
				GameObject goTarget = CharacterManager.Friend[0];
				Target = goTarget.GetComponent<FriendScript>().Target;
				}
				else {
					Target = FindClosestObject("Mob");	
				}
			
			if( Target != null ) {
				bool bTargetOutOfRange = IsFarDistFromTarget(
					Target.transform.position,
					AttackRange);
				
				if( bTargetOutOfRange == false ) {	IsAttack = true;	}
				else {
					IsAttack = false;
					
					// When the target is out of range, types 0 and 2 walk to the mob, while type 1
					// keeps its current move state.
					if( AtkType == 0 || AtkType == 2 ) {
						eMoveState = MOVESTATE.MOVE_TO_MOB;
					}
				}
			}
			else {
				IsAttack = false;
			}
		}
		
		if( eMoveState == MOVESTATE.MOVE_TO_PLAYER ) {
			
			if( IsDouble ) {
				
				// For a double the alive check uses the slot 0 friend, but CheckPlayerDistance
				// still measures to the player.
				player = CharacterManager.Friend[0];
			}
			
			if( player ) {
				if( player.GetComponent<GameEntity>().IsDying ||
					player.GetComponent<GameEntity>().IsDead )
				{
					IsMove = false;
					IsAttack = false;
					IsSkilling = false;
				}
				else
				{
					CheckPlayerDistance();
				}
			}
		}
		else if( eMoveState == MOVESTATE.MOVE_TO_MOB ) {
			CheckTargetDistance();
		}
		
		// For each pair of IsAttack and IsMove, all three types pick the same action. Attack's
		// argument says whether the friend moves while attacking.
		if( AtkType == 0 ) {
			if( IsAttack ) {
				if( IsMove ) { 	Attack(true);	}
				else { 			Attack(false);	}
			}
			else {
				if( IsMove ) 		{	Move();		}
				else				{ 	Idle();		}
			}
		}
		else if( AtkType == 1 ) {
			if( IsMove ) {
				if( IsAttack )	{	Attack(true);	}
				else 			{	Move();			}
			}
			else {
				if( IsAttack ) 	{	Attack(false);	}
				else			{ 	Idle();			}
			}
		}
		else if( AtkType == 2 ) {
			if( IsAttack ) {
				if( IsMove ) { 	Attack(true);	}
				else { 			Attack(false);	}
			}
			else {
				if( IsMove ) 		{	Move();		}
				else				{ 	Idle();		}
			}
		}
	}
	
	/// <summary>
	/// Stops a non-double while the player is skilling. Otherwise, beyond PlayerGap[Index] it
	/// starts moving only after DelayTime seconds of separation; with 0.5 at 60 fps that is about
	/// 30 frames. Coming back in range resets the timer and stops it.
	/// </summary>
	void CheckPlayerDistance() {
		if( IsDouble == false && CharacterManager.Player.GetComponent<Player>().IsSkilling == true ) {
			IsMove = false;
		} else {
			float fGap = GamePlay.Instance().PlayerGap[Index];
			
			bool bPlayerOutOfRange = IsFarDistFromTarget( 
				CharacterManager.Player.transform.position, 
				fGap );
	
			if( bPlayerOutOfRange ) { 
				bool bDelayTime = IsDelayTime( DelayTime );
			
				if( bDelayTime == false ) {	IsMove = true;	}
			}
			else {
				fAccumTime = 0.0f;
				IsMove = false;
			}
		}
	}
	
	/// <summary>
	/// Same delayed start as CheckPlayerDistance, measured against Target and AttackRange.
	/// </summary>
	void CheckTargetDistance() {
		if( Target == null ) {
			return;
		}
		
		bool bTargetOutOfRange = IsFarDistFromTarget(
			Target.transform.position,
			AttackRange );
		
		if( bTargetOutOfRange ) {
			bool bDelayTime = IsDelayTime( DelayTime );
		
			if( bDelayTime == false ) {	IsMove = true;	}
		}
		else {
			fAccumTime = 0.0f;
			IsMove = false;
		}
	}
	
	/// <summary>
	/// Waits 0.02 seconds, pushes the entity back inside the map if needed, then restarts itself.
	/// </summary>
	IEnumerator	UpdateFriend() {
		
		yield return new WaitForSeconds(0.02f);
		{
			CheckSafeMapPosition();
		}		
		
		StartCoroutine("UpdateFriend");
	}
	
	public override void Attack( bool Moving ) {
		base.Attack( Moving );
	}
	
	public override void Move() {
		CheckMoveState( CharacterManager.Player.transform.position );
		
		// While scripting is on, vMovePos keeps its previous value. Otherwise it tracks the
		// player, the target or the collision avoidance point, and falls back to the player when
		// the target is gone.
		if( GamePlay.Instance().IsScripting == false ) {
			if( eMoveState == MOVESTATE.MOVE_TO_PLAYER ) {
				vMovePos = CharacterManager.Player.transform.position;
			}
			else if( eMoveState == MOVESTATE.MOVE_TO_MOB ) {
				if( Target ) {
					vMovePos = Target.transform.position;
				} else {
					eMoveState = MOVESTATE.MOVE_TO_PLAYER;
					vMovePos = CharacterManager.Player.transform.position;
				}
			}
			else {
				vMovePos = CollMovePos;
			}
		}
		
		float fDist = Vector3.Distance( vMovePos, transform.position );
		// Within 0.1 units the friend counts as arrived: it stops, goes back to following the
		// player, and idles unless it is attacking.
		if( fDist > 0.1f ) {
			base.Move();
			SetMoveAnimation( true, 0.5f );
		}
		else {
			IsMove = false;
			eMoveState = MOVESTATE.MOVE_TO_PLAYER;
			if( IsAttack == false ) { base.Idle(); }
		}
		
		// While following and not attacking, it turns toward the player with a factor of 0.1.
		if( IsAttack == false &&
			eMoveState == MOVESTATE.MOVE_TO_PLAYER )
		{
			SetRotationByPoint( CharacterManager.Player.transform.position, 0.1f );
		}
	}
	
	/// <summary>
	/// Returns true while the accumulated time is below fTime. Each call adds this frame's delta,
	/// so calling it also advances the timer.
	/// </summary>
	bool IsDelayTime( float fTime ) {
		fAccumTime += Time.deltaTime;
		if( fAccumTime < fTime ) {
			return true;
		}
		else {
			return false;
		}
	}
	
	public override void Dead() {
		// Destroy takes effect at the end of the frame, so transform is still valid for the death
		// effect call that follows.
		base.Dead();
		Destroy( transform.gameObject );
		SceneManager.GetEffectManagerScript().OnEff_Dead_Char( transform, CharacterType );
	}
	
	public override void Idle() {
		SetIdleAnimation( true, 0.0f );
		
		// Resets the move dust timer and sends the friend back to following the player.
		timePlayer_Move = fMoveDustTimeLife;
		eMoveState = MOVESTATE.MOVE_TO_PLAYER;
	}
}
