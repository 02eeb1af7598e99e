/*
 * Spawns one randomly chosen item prefab at this object's x and z on a timer while the round has
 * no result. A new item appears only once the previous one is gone.
 */
using UnityEngine;

public class ItemSpawn : MonoBehaviour {

	public GameObject[]	Item;
    private float nextSpawnTime;
	private GameObject	InsItem;
	
	public float spawnRate {
		get; set;
	}

	void Start(){
		nextSpawnTime = Time.time + spawnRate;

	}
	
	// Update is called once per frame
	void Update () {
		// While a round result is set, spawning pauses and the timer is not advanced.
		if( GamePlay.Instance().eResultType != GamePlay.RESULT_TYPE.NONE )
			return;

		if(nextSpawnTime < Time.time )
        {
            // Unity compares a destroyed object equal to null, so this lets a new item appear once
            // the old one has been picked up or removed.
            if( InsItem == null )
            {
				int Idx = Util.GetRandomNoSame( 0, 4 );
                // The height comes from the prefab itself, so each item keeps its own y while
                // following the spawner horizontally.
                Vector3	eTemp = new Vector3( transform.position.x, Item[Idx].transform.position.y, transform.position.z );
                InsItem = (GameObject)GameObject.Instantiate(Item[Idx], eTemp, Item[Idx].transform.rotation );

                if ( SceneManager.EffectManager )
                {
                    SceneManager.GetEffectManagerScript().OnCloneShadow( InsItem, 0 );
                }
			}

            // The timer restarts even when an item still exists, so the next spawn check waits a
            // full spawnRate again.
            nextSpawnTime = Time.time + spawnRate;  
		}
	}
}
