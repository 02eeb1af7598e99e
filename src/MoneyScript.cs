/*
 * Moves and collects one gold pickup each frame. It checks whether the player magnet or friend
 * magnet is on and pulls the coin toward the chosen character once it is within 7 units. When the
 * coin comes within range of that character, it adds the gold to both the total and combat
 * counters, plays a sound and effect, and destroys the coin.
 */
using UnityEngine;

public class MoneyScript : GameEntity
{
    private GameObject MagneticCharObj;
    private bool bItemMagnetic = false;
    private bool bFriendMagnetic = false;

    /// <summary>
    /// Speed starts tiny and only grows, by 0.2 per second of pulling, and is never reset. A coin
    /// pulled for 0.5 seconds moves about 0.1 units each frame.
    /// </summary>
    private float Speed = 0.0001f;
    private Vector3 vTargetPos = Vector3.zero;
    private Vector3 vPlayerPos = Vector3.zero;
    private Vector3 vFriendPos = Vector3.zero;

    public int gold { get; set; }

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        GameObject Player = CharacterManager.Player;

        // A magnet pulls only toward a character that is there; the target positions below are
        // read from the live objects.
        if (GamePlay.Instance().ItemMagneticMode || GamePlay.Instance().KururuMagneticMode)
        {
            if (Player)
            {
                vPlayerPos = Player.transform.position;
                bItemMagnetic = true;
            }
            else
            {
                bItemMagnetic = false;
            }
        }

        else
        {
            bItemMagnetic = false;
        }


        // Friend 1 is looked up every frame, whichever mode is on.
        GameObject Friend = SceneManager.GetCharacterManagerScript().GetFriend(1);

        if ( GamePlay.Instance().FriendMagneticMode )
        {
            if (Friend)
            {
                vFriendPos = Friend.transform.position;
                bFriendMagnetic = true;
            }
            else
            {
                bFriendMagnetic = false;
            }
        }

        else
        {
            bFriendMagnetic = false;
        }



        if (bItemMagnetic && bFriendMagnetic)
        {
            float fPlayerDistance = Vector3.Distance(transform.position, vPlayerPos);
            float fFriendDistance = Vector3.Distance(transform.position, vFriendPos);

            // Ties go to the player; the nearer character becomes both the pull target and the
            // collector.
            if ( fPlayerDistance <= fFriendDistance)
            {
                vTargetPos = Player.transform.position;
                MagneticCharObj = Player;
            }

            else
            {
                vTargetPos = Friend.transform.position;
                MagneticCharObj = Friend;
            }
        }

        else if (bItemMagnetic && !bFriendMagnetic)
        {
            vTargetPos = Player.transform.position;
            MagneticCharObj = Player;
        }

        else if (!bItemMagnetic && bFriendMagnetic)
        {
            vTargetPos = Friend.transform.position;
            MagneticCharObj = Friend;
        }

        else
        {
            // With no magnet, MagneticCharObj is still the player, so a coin that touches the
            // player is collected anyway. With no player the coin just lies there.
            vTargetPos = Vector3.zero;
            MagneticCharObj = Player;
        }


        // 자석 모드이다.
		if (bItemMagnetic || bFriendMagnetic)
        {
		    float Dist = Vector3.Distance(transform.position, vTargetPos);
			
			// Only coins within 7 units move; farther ones stay put until the character comes
			// closer.
			if ( Dist <= 7.0f )
			{
				Vector3 vMove = vTargetPos - transform.position;
				
				vMove.Normalize();
				
				Speed = Speed + Time.deltaTime * 0.2f;
				
				transform.position = transform.position + Speed * vMove;
			}
        }

        // Incoming
        if (MagneticCharObj && !IsFarDistFromTarget(MagneticCharObj.transform.position, 1.0f))
        {
            InComeingGold();
        }
	}

    void InComeingGold()
    {
        if (MagneticCharObj)
        {
            // The gold value is read from this object's own MoneyScript and cast to uint before
            // crediting.
            uint goldValuecalculated = (uint)gameObject.GetComponent<MoneyScript>().gold;

            GamePlay.Instance().IncGold(goldValuecalculated);
            GamePlay.Instance().IncCombatGold(goldValuecalculated);
			SceneManager.GetSoundManagerScript().OnItem_Eat(4 /*gold*/, transform);

            SceneManager.GetEffectManagerScript().OnEff_PlayerBuff(transform, 4);
        }

        Destroy(transform.gameObject);
    }
}
