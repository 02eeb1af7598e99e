/*
 * Floating damage number. OnDamageText places it over a target and starts the fade and pop-in
 * scale tweens, and Update then drifts it upward until it hides itself at delayTime.
 */
using UnityEngine;

public class damage_Label : MonoBehaviour {

	public float scroll_speed;
	public bool IsDamage;

	float timeCount = 0f,delayTime=1.0f;
	void Start () {	
	}

	void Update () 
	{
		timeCount+=Time.deltaTime;

		if(IsDamage)
		{
			
			// After 1.0 seconds, when the fade has ended, the label hides and clears IsDamage; before
			// that it rises by scroll_speed a second.
			if(timeCount>delayTime)
			{
				this.gameObject.SetActive(false);
				IsDamage = false;
				timeCount = 0f;
			}
			else
			{
				// The drift is frame-rate independent. With a scroll_speed of 2, the label rises
				// about 2 units over the 1-second life.
				this.transform.Translate(new Vector3(0, scroll_speed * Time.deltaTime));
			}
		}
	}

	public void OnDamageText(GameObject target, bool Isboss)
	{
		Camera caMob = NGUITools.FindCameraForLayer(target.layer);
		Camera caThis = NGUITools.FindCameraForLayer(this.gameObject.layer);

		// Converts the target's position through viewport space from the target's camera into this
		// label's camera, so the label lines up even when the two use different cameras.
		Vector3 fPos = caThis.ViewportToWorldPoint(caMob.WorldToViewportPoint(target.transform.position));

		// Normal hits scatter 1.3 to 1.6 above the target. Boss hits sit higher, 3 to 3.5 above,
		// at a fixed depth of -1.5.
		if(!Isboss)
			fPos += new Vector3(UnityEngine.Random.Range(-0.5f,0.5f), UnityEngine.Random.Range(1.3f,1.6f), UnityEngine.Random.Range(-1.0f,0.0f));
		else
			fPos += new Vector3(UnityEngine.Random.Range(-0.5f,0.5f), UnityEngine.Random.Range(3f,3.5f), -1.5f);

		transform.position = fPos;
		transform.rotation = caMob.transform.rotation;
		OnTweenAlpha();
		OnTweenScale(Isboss);
	}

	void OnTweenAlpha()
	{
		TweenAlpha tween = this.gameObject.GetComponent<TweenAlpha>();
		tween.Reset();
		tween.from = 1;
		tween.to = 0;
		tween.duration = 0.8f;
		// The fade starts 0.2 seconds in and lasts 0.8, so it reaches zero at 1.0 seconds, when
		// Update hides the label.
		tween.delay = 0.2f;
		tween.Play(true);
	}

	void OnTweenScale(bool Isboss)
	{
		float fsize;
		if(!Isboss)
		{
			TweenScale tween = this.gameObject.GetComponent<TweenScale>();
			tween.Reset();
			// Normal hits grow from 200 to 320 on both axes in 0.1 seconds. Boss hits grow from
			// 250 to 375 wide and 325 high.
			fsize = 200f;
			tween.from = new Vector3(fsize, fsize, 0);
			tween.to = new Vector3(fsize*1.6f, fsize*1.6f, 0);
			tween.duration = 0.1f;
			tween.Play(true);
		}
		else
		{
			TweenScale tween = this.gameObject.GetComponent<TweenScale>();
			tween.Reset();
			fsize = 250;
			tween.from = new Vector3(fsize, fsize, 0);
			tween.to = new Vector3(fsize*1.5f,fsize*1.3f, 0);
			tween.duration = 0.1f;
			tween.Play(true);
		}
	}
}
