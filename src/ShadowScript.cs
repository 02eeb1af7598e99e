/*
 * For the BULLET type, each frame turns this object to face the vRotationDir of a Bullet on the
 * same object; the other shadow types do nothing per frame.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {
    
    public enum SHADOW_TYPE
    {
        BULLET,
        CHARACTER,
        MOB,
        BOSS
    }
    public SHADOW_TYPE Type;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Type == SHADOW_TYPE.BULLET)
        {
            Bullet bullet = gameObject.GetComponent<Bullet>();
            if (bullet)
            {
                Vector3 vDir = gameObject.GetComponent<Bullet>().vRotationDir;
                // A zero direction is skipped because LookRotation has no facing for it.
                if (vDir != Vector3.zero)
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vDir), 1.0f);
                }
            }

        }
	}
}
