/*
 * A pickup that the player, cached at Start, collects by coming within 1 unit. It then plays the
 * eat sound and the buff effect for its index and destroys itself; nothing happens while the
 * player is dying or dead.
 */
using System;
using UnityEngine;

public class BoxWordItem : GameEntity
{
	private void Start()
	{
		this.Player = CharacterManager.Player;
	}

	private void Update()
	{
		if (this.Player != null)
		{
			if (this.Player.GetComponent<Player>().IsDying || this.Player.GetComponent<Player>().IsDead)
			{
				return;
			}
			if (!base.IsFarDistFromTarget(this.Player.transform.position, 1f))
			{
				SceneManager.GetSoundManagerScript().OnItem_Eat(this.index, base.transform);
				SceneManager.GetEffectManagerScript().OnEff_PlayerBuff(base.transform, this.index);
				this.index = -1;
				UnityEngine.Object.Destroy(base.transform.gameObject);
			}
		}
	}

	public int index;

	private GameObject Player;
}
