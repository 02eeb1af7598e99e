/*
 * Base class for bullets that holds their Damage. SetFriendDamage scales a Damage value that is
 * already set by the mercenary's grade-and-level rate. When that friend's ATTACK_BUFF is on, it
 * replaces the result with the skill manager's buffed value.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour
{
	public float Damage { get; set; }

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	protected void SetFriendDamage(int FriendIdx)
	{
		uint mercenaryLevel = GamePlay.Instance().GetMercenaryLevel(FriendIdx);
		uint mercenaryGrade = GamePlay.Instance().GetMercenaryGrade(FriendIdx);
		float attackPowerRate = GamePlay.Instance().GetAttackPowerRate(mercenaryGrade, mercenaryLevel);
		this.Damage *= attackPowerRate;
		if (GamePlay.Instance().UseSkillList[FriendIdx, (int)SkillManager.SKILL.ATTACK_BUFF])
		{
			this.Damage = SceneManager.GetSkillManagerScript().GetAttackBuffDamage(this.Damage);
		}
	}
}
