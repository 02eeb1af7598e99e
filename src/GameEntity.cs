/*
 * Base component for characters and mobs. It holds HP, move and attack flags, the move state and
 * the clip names that its animation helpers use. Subclasses fill in the clip names and drive
 * IsMove, IsAttack and eMoveState, and the Set...Animation helpers turn those into crossfades or
 * hard switches on the legacy Animation component; vehicle clips take over while riding. It also
 * provides tag-based closest-target searches, distance tests, a downward ground pick, a screen
 * label, and a map-bounds check that nudges the entity toward the origin.
 */
using UnityEngine;


public class GameEntity : MonoBehaviour
{
	public bool IsDrop = false;
	public bool IsRolling = false;
	public bool IsPiercing = false;
	
	/// <summary>
	/// Set to the label object's instance ID in CreateLabel; FindClosestObject skips any candidate
	/// whose value matches this one, and entities that never create a label keep 0.
	/// </summary>
	public int InstanceID;
	protected enum MOVESTATE { MOVE_TO_PLAYER, COL_ENTITY, COL_WALL, COL_BUILDING, MOVE_TO_MOB }
	protected bool IsAttack = false;

	public GameObject Target = null;

	protected MOVESTATE eMoveState = MOVESTATE.MOVE_TO_PLAYER;
	
	protected GameObject CollObj = null;
	protected Vector3 CollMovePos = Vector3.zero;
	public bool EnableBlowup = true;
	
	protected Vector3 vMovePos;
	protected Vector3 vSlide;
	
	protected bool IsMove = false;
	public bool IsDying { get; set; }
	public bool IsSpawn { get; set; }
	public bool IsDead { get; set; }
	public bool IsRevival { get; set; }
	public float MaxHP { get; set; }
	public float HP { get; set; }
	public float CollRadius { get; set; }
	
	protected bool IsBlowup = false;
	protected Vector3 vBlowupDir;
	
	protected float MoveSpeed = 0.0f;
	
	public bool IsRiding { get; set; }
	
	public float AttackPower { get; set; }
	
	protected float	Defense = 0.0f;
	
	/// <summary>
	/// Written by UpdateLabel: screenPos is in pixels and viewprotLabelPos is in viewport
	/// coordinates from 0 to 1.
	/// </summary>
	public Vector3 viewprotLabelPos { get; set; }
	public Vector3 screenPos { get; set; }
	/// <summary>
	/// Offset from the entity position; GetHitPos adds it to the position.
	/// </summary>
	public Vector3 HitPos { get; set; }
	
	protected string[]	_attackMeleeClipName	= new string[4];
	protected string	_preClipName;
	protected string 	_currentClipName;
	protected string	_attackClipName;
	protected string	_specialAttackClipName;
	
	protected string 	_runClipName;
	protected string 	_idleClipName;
	protected string 	_deathClipName;
	protected string 	_rollClipName;
	protected string 	_blowupClipName;
	protected string 	_dropClipName;
	protected string 	_escapeClipName;
	protected string 	_piercingClipName;
	protected string 	_skillClipName;
	protected string 	_spawnClipName;
	protected string 	_revivalClipName;
	protected string[]	_vehicleClipName;

	Color MainColor;
	GameObject txtLabel;
	GUIText LabelTxt;
	
	/// <summary>
	/// Creates a separate label object with a GUIText. UpdateLabel, ShowLabel and DestroyLabel rely
	/// on this having run.
	/// </summary>
	public void CreateLabel( string strText ) {
		txtLabel = new GameObject( "Label" );
		LabelTxt = (GUIText)txtLabel.AddComponent( typeof(GUIText) );
		LabelTxt.guiText.text = strText;
		InstanceID = txtLabel.GetInstanceID();
	}
	
	public void UpdateLabel( bool bShowName, string text ) {
		LabelTxt.guiText.text = text;
		UpdateLabel( bShowName );
	}
	
	/// <summary>
	/// Does nothing without a main camera. Otherwise it projects a point 0.3 left of the entity and
	/// 1.2 above it (2.0 when riding) to screen, then to viewport coordinates, which GUIText
	/// positions use.
	/// </summary>
	public void UpdateLabel( bool bShowName ) {
		if(Camera.main == null) {
			return;	
		}
		
		float fHight = 1.2f;
		if( IsRiding ) {
			fHight = 2.0f;
		}
		
		Vector3 vLabelWPos = new Vector3(transform.position.x - 0.3f, transform.position.y + fHight, transform.position.z);
		screenPos = Camera.main.WorldToScreenPoint(vLabelWPos);
		viewprotLabelPos = Camera.main.ScreenToViewportPoint(screenPos);
		
		if( bShowName && txtLabel) {
			txtLabel.transform.position = viewprotLabelPos;
		}
	}
	
	public void ShowLabel( bool bShow ) {
		txtLabel.SetActive(bShow);
	}
	
	public void DestroyLabel() {
		Destroy(txtLabel);
		Destroy(LabelTxt);
	}
	
	/// <summary>
	/// Returns the nearest object with the tag, or null if none qualifies. Only objects with a
	/// GameEntity count and dying ones are skipped. Bosses bypass the spawning, double-mob and
	/// same-InstanceID filters, so a spawning boss can still be chosen.
	/// </summary>
	public GameObject FindClosestObject(string tag) {
	    GameObject[] interactCoords = GameObject.FindGameObjectsWithTag (tag);
	    GameObject closestTaget=null;
	    float closestDistance = float.PositiveInfinity;
	 
	    Vector3 thisPosition = transform.position;

	    foreach(GameObject interactCoord in interactCoords){
			
			if( interactCoord.GetComponent<GameEntity>() ) {
				if( interactCoord.GetComponent<GameEntity>().IsDying ) {
					continue;
				}
				
				//boss.
				if( interactCoord.GetComponent<BossScript>() == null )
				{
					if(interactCoord.GetComponent<GameEntity>().IsSpawn){
						continue;
					}
				
					if(interactCoord.GetComponent<MobScript>()&&
						interactCoord.GetComponent<MobScript>().IsDouble){
						continue;
					}	
					
					if(interactCoord.GetComponent<GameEntity>().InstanceID==this.InstanceID){
						continue;
					}
				}
				
				Vector3 difference = interactCoord.transform.position - thisPosition;
	        	// Squared distance ranks candidates the same way as distance, without a square
	        	// root.
	        	float currentDistance = difference.sqrMagnitude;
	        	if(currentDistance<closestDistance)
	        	{
	            	closestTaget=interactCoord;
	            	closestDistance=currentDistance;
	        	}
			}
	    }
	    return closestTaget;
	}
	
	//charm. (monster only)
	public GameObject FindClosestCharmMob() {
	    // Like FindClosestObject but fixed to the Mob tag. It excludes every boss and does not
	    // filter spawning or double mobs.
	    GameObject[] interactCoords = GameObject.FindGameObjectsWithTag ("Mob");
	    GameObject closestTaget=null;
	    float closestDistance = float.PositiveInfinity;
	    Vector3 thisPosition = transform.position;

	    foreach(GameObject interactCoord in interactCoords)
		{		
			if( interactCoord.GetComponent<GameEntity>() )
			{
				if( interactCoord.GetComponent<GameEntity>().IsDying )
				{
					continue;
				}
				
				BossScript boss = interactCoord.GetComponent<BossScript>(); 
				if( boss != null )
				{
					continue;
				}
				
				Vector3 difference = interactCoord.transform.position - thisPosition;
	        	float currentDistance = difference.sqrMagnitude;
	        	if(currentDistance<closestDistance)
	        	{
	            	closestTaget=interactCoord;
	            	closestDistance=currentDistance;
	        	}
			}
	    }
	    return closestTaget;
	}
	
	/// <summary>
	/// Measures to the target's edge by subtracting its collision radius: at a centre distance of 5
	/// with radius 1 and fDist 3, 4 &gt; 3 gives true.
	/// </summary>
	public bool IsFarDistFromTargetObject( GameObject Target, float fDist )
	{
		 float fTargetCollRadius =  Target.GetComponent<GameEntity>().CollRadius; 
		 float fDist2 = Vector3.Distance( Target.transform.position, transform.position );
		
		 if( fDist2 - fTargetCollRadius > fDist  ) {
		
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Only a distance strictly greater than fDist counts as far.
	/// </summary>
	public bool IsFarDistFromTarget( Vector3 vTarget, float fDist ) {
		float fDist2 = Vector3.Distance(vTarget, transform.position);
		if( fDist2 > fDist ) {
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Exact complement of IsFarDistFromTarget, so a distance equal to fDist counts as near.
	/// </summary>
	public bool IsNearDistFromTarget( Vector3 vTarget, float fDist ) {
		float fDist2 = Vector3.Distance(vTarget, transform.position);
		if( fDist2 > fDist ) {
			return false;
		}
		else {
			return true;
		}
	}
	
	/// <summary>
	/// Casts 40 units downward from 20 above vPos and writes the hit point, raised by 0.01, to vec.
	/// A miss or a hit on a bullet tag leaves vec at Vector3.zero. The returned bool is false on
	/// every path, so the result lies in vec.
	/// </summary>
	public bool GetDownPick( Vector3 vPos, out Vector3 vec ) {
		bool bCollision = false;
		Vector3 vPickPos = Vector3.zero;
		
		RaycastHit hit;
		Vector3 vNewPos = new Vector3( vPos.x, vPos.y, vPos.z );
		
		vNewPos.y += 20.0f;

		// Every layer except layer 8.
		int Mask = ~( 1 << 8 );
		
		if( Physics.Raycast( vNewPos, -Vector3.up, out hit, 40.0f, Mask ) ) {
			
			if( hit.transform.gameObject.tag == "Bullet" 
				|| hit.transform.gameObject.tag == "MobBullet"
				|| hit.transform.gameObject.tag == "SkillBullet") { 
				
				vec = vPickPos; 
				return bCollision; 
			}
			
			
			vPickPos = new Vector3( hit.point.x, hit.point.y + 0.01f, hit.point.z );
		}
		
		vec = vPickPos;
		return bCollision;
	}
	
	/// <summary>
	/// Empty in the base class; subclasses may override it.
	/// </summary>
	public virtual void OnBlowup( Vector3 vDir, bool force ) {
		
	}
	
	void PlayVehicleAnimation() {
		// An index of -1 means no vehicle; otherwise it selects a clip from _vehicleClipName.
		if( GameNetwork.Instance().Player.EquipVehicleIndex != -1 ) {
			string aniName = _vehicleClipName[GameNetwork.Instance().Player.EquipVehicleIndex];
			animation.Play( aniName );
		}
	}
	
	/// <summary>
	/// Clamps run and idle so they stop looping. A positive factor crossfades to the attack clip
	/// over that many seconds; zero or less stops the other clips and plays attack at once.
	/// </summary>
	public void SetAttackAnimation( bool loop, float factor ) {
		if( IsRiding ) { 
			PlayVehicleAnimation();
			return; 
		}
		
		animation[ _runClipName ].wrapMode = WrapMode.ClampForever;
		animation[ _idleClipName ].wrapMode = WrapMode.ClampForever;
		if( loop ) {
			animation[ _attackClipName ].wrapMode = WrapMode.Loop;	
		}
		else {
			animation[ _attackClipName ].wrapMode = WrapMode.ClampForever;	
		}
		
		if( factor > 0.0f )
		{
			animation.CrossFade( _attackClipName, factor );
		}
		else 
		{
			animation.Stop( _runClipName );
			animation.Stop( _idleClipName );
			animation.Play( _attackClipName );
		}
	}
	
	/// <summary>
	/// Same as SetAttackAnimation without the riding check.
	/// </summary>
	public void SetMonsterAttackAnimation( bool loop, float factor ) {
		animation[ _runClipName ].wrapMode = WrapMode.ClampForever;
		animation[ _idleClipName ].wrapMode = WrapMode.ClampForever;
		if( loop ) {
			animation[ _attackClipName ].wrapMode = WrapMode.Loop;	
		}
		else {
			animation[ _attackClipName ].wrapMode = WrapMode.ClampForever;	
		}
		
		if( factor > 0.0f )
		{
			animation.CrossFade( _attackClipName, factor );
		}
		else 
		{
			animation.Stop( _runClipName );
			animation.Stop( _idleClipName );
			animation.Play( _attackClipName );
		}
	}
	
	/// <summary>
	/// Sets idle's wrap mode after starting it; run and attack are clamped first.
	/// </summary>
	public void SetIdleAnimation( bool loop, float factor ) {
		if( IsRiding ) {
			PlayVehicleAnimation();
			return; 
		}
		
		animation[ _runClipName ].wrapMode = WrapMode.ClampForever;
		
		{
			animation[ _attackClipName ].wrapMode = WrapMode.ClampForever;
		}
		
		if( factor > 0.0f )
		{
			animation.CrossFade( _idleClipName, factor );
		}	
		else 
		{
			animation.Stop( _runClipName );
				animation.Stop( _attackClipName );
			animation.Play(_idleClipName);
		}
		
		if( loop )
		{
			animation[ _idleClipName ].wrapMode = WrapMode.Loop;
		}
		else {
			animation[ _idleClipName ].wrapMode = WrapMode.ClampForever;
		}
	}
	
	/// <summary>
	/// Mirrors SetIdleAnimation with the run clip as the one started and looped.
	/// </summary>
	public void SetMoveAnimation( bool loop, float factor ) {
		if( IsRiding ) {
			PlayVehicleAnimation();
			return; 
		}
		
		animation[ _idleClipName ].wrapMode = WrapMode.ClampForever;
		
		{
			animation[ _attackClipName ].wrapMode = WrapMode.ClampForever;
		}
		
		if( factor > 0.0f )
		{
			animation.CrossFade( _runClipName, factor );
		}
		else 
		{
			animation.Stop( _idleClipName );
				animation.Stop( _attackClipName );
			animation.Play( _runClipName );
		}
			
		if( loop )
		{
			animation[ _runClipName ].wrapMode = WrapMode.Loop;
		}
		else {
			animation[ _runClipName ].wrapMode = WrapMode.ClampForever;
		}
	}
	
	/// <summary>
	/// Has no riding check and leaves the wrap modes of the other clips untouched; only the attack
	/// clip is started.
	/// </summary>
	public void SetThrowAttackAnimation( bool loop, float factor ) {
		if( factor > 0.0f )
		{
			animation.CrossFade( _attackClipName, factor );
		}
		else 
		{
			animation.Play( _attackClipName );
		}
		
		if( loop )
		{
			animation[ _attackClipName ].wrapMode = WrapMode.Loop;
		}
		else {
			animation[ _attackClipName ].wrapMode = WrapMode.ClampForever;
		}
	}
	
	/// <summary>
	/// Clamps run, idle and attack, then crossfades or hard-plays clipName and sets its loop mode.
	/// </summary>
	public void SetPlayAnimation( string clipName, bool loop, float factor )
	{
		if( IsRiding ) {
			PlayVehicleAnimation();
			return; 
		}
		
		animation[ _runClipName ].wrapMode = WrapMode.ClampForever;
		animation[ _idleClipName ].wrapMode = WrapMode.ClampForever;
		animation[ _attackClipName ].wrapMode = WrapMode.ClampForever;
		
		if(factor>0.0f) {
		  	animation.CrossFade( clipName, factor);
	 	}
	 	else {
		  	animation.Stop(_runClipName);
		  	animation.Stop(_idleClipName);
			animation.Stop(_attackClipName);
		  	animation.Play(clipName);
	  	}
	 	
		if(loop) {
		 	animation[clipName].wrapMode = WrapMode.Loop;
	  	} else {
		 	animation[clipName].wrapMode = WrapMode.ClampForever;
		}
	}
	
	/// <summary>
	/// Moving takes priority over attacking, so a moving attacker shows the run clip.
	/// </summary>
	public void SetCurrentAnimation() {
		if( IsAttack ) {
			if( IsMove ) {
				SetMoveAnimation( true, 0.0f );
			}
			else {
				SetAttackAnimation( true, 0.0f );
			}
		}
		else {
			if( IsMove ) {
		        SetMoveAnimation( true, 0.0f );
		    }
		    else {
		        SetIdleAnimation( true, 0.0f );
		    }
		}
	}
	
	public virtual void SetShow( bool bShow ) {
		Util.RecusiveMeshRenderer( transform.gameObject, bShow );
		Util.RecusiveSkinnedMeshRenderer( transform.gameObject, bShow );
	}
	
	public void ChangeMainColor( Color color )
	{
		Util.RecusiveSkinnedMeshRendererColor( transform.gameObject, color);
	}

	/// <summary>
	/// Restores the default colours 0.1 seconds later through SetMainColor.
	/// </summary>
	public void ChangeMainColorOnDamage( Color color )
	{
		Util.RecusiveSkinnedMeshRendererColor( transform.gameObject, color);
		Invoke("SetMainColor", 0.1f);
	}
	
	public void SetMainColor()
	{
		Util.RecusiveSkinnedMeshRendererColorDefault( transform.gameObject );
	}
	
	/// <summary>
	/// Town scenes never restrict movement. Shape 0 compares the full vector length, y included,
	/// against fMapRange around the world origin. Any shape other than 0 or 1 returns false.
	/// </summary>
	public bool CheckMoveRange( Vector3 vNewPos ) {
		switch(Singleton<SceneManager>.Instance.SceneType){
		case SceneManager.SCENE.Town :
			return true;
		}
		
		float fMapRange = SceneManager.GetMapManagerScript().GetCurrentMapMoveRange();
		
		uint ShapeType = SingletonCShap<MapData>.Instance.GetShapeType( GamePlay.Instance().CurrentMapIndex );
		if( ShapeType == 0 ) {
			float fDist = vNewPos.magnitude;
			if( fDist < fMapRange ) {
				return true;
			}
			else {
				return false;
			}
		}
		else if( ShapeType == 1 ) {
			// The square case tests x and z of vNewPos each against fMapRange.
			if( vNewPos.x < -fMapRange || vNewPos.x > fMapRange ||
				vNewPos.z < -fMapRange || vNewPos.z > fMapRange ) 
			{
				// Outside the square on either axis counts as out of range.
				return false;
			}
			
			return true;
		}
		
		return false;
	}
	
	//safe zone.
	public void CheckSafeMapPosition() {
		// Outside the range it scales x and z by 0.99, moving 1% toward the origin per call (x 50
		// becomes 49.5), and cancels any blowup. FriendScript's coroutine calls it every 0.02
		// seconds.
		bool bSafeRange = CheckMoveRange( transform.position );
		if( bSafeRange == false ) {
			Vector3 vPos = new Vector3(	transform.position.x*0.99f,
										transform.position.y, transform.position.z*0.99f);
			transform.position = vPos;
			IsBlowup = false;
		}
	}
	
	/// <summary>
	/// Overwrites MoveSpeed directly; nothing here restores the previous value.
	/// </summary>
	public void SetTempMoveSpeed( float speed ) {
		MoveSpeed = speed;
	}
	
	public Vector3 GetHitPos() {
		return transform.position + HitPos;
	}
}
