/*
 * Plays the ending as a chain of timed camera shots once SpeakingSteps is 1. Each step counts
 * CamShow down one per second and returns early until it runs out, then swaps to the next camera
 * and sets the next duration, so the shots last 3, 3, 3, 1, 1, 2 and 2 seconds. Along the way the
 * player is frozen, thunder plays, and King Melon rises and is swapped for a falling copy. The
 * last step shows the credits, restores MainCam and destroys this object.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalCutscene : MonoBehaviour
{
	public GameObject KingMelonInsultsObject;

	public int SpeakingSteps;

	public GameObject PlayerObject;

	public GameObject MainCam;

	public GameObject FinalCam1;

	public GameObject FinalCam2;

	public GameObject FinalCam3;

	public GameObject FinalCam4;

	public GameObject FinalCam5;

	public GameObject FinalCam6;

	public GameObject FinalCam6B;

	public GameObject Credits1;

	public GameObject FinalLamps;

	public GameObject Thunder;

	public Transform KingMelon1;

	public GameObject FallingKingMelon;

	public GameObject DoneKingMelon;

	public GameObject DoneKingMelonGround;

	public AudioSource ThunderSound;

	public AudioSource Wilhelm;

	private float CamShow;

	public FinalCutscene()
	{
		this.CamShow = 3f;
	}

	public void Start()
	{
		FinalLamps.active = true;
	}

	public void Update()
	{
		KiwiScript kiwiScript = (KiwiScript)PlayerObject.gameObject.GetComponent(typeof(KiwiScript));
		// Everything above the timer check runs again on each frame of the first shot. This keeps
		// the player frozen and KingMelonInsults.Status at 1.
		if (this.SpeakingSteps == 1)
		{
			KingMelonInsults kingMelonInsults = (KingMelonInsults)KingMelonInsultsObject.gameObject.GetComponent(typeof(KingMelonInsults));
			kingMelonInsults.Status = 1;
			kiwiScript.Cutscene = 1;
			kiwiScript.Gravitation = 0;
			kiwiScript.Jump = 0;
			kiwiScript.Attack = 0;
			PlayerObject.animation.CrossFade("Idle");
			MainCam.active = false;
			FinalCam1.active = true;
			if (this.CamShow > 0f)
			{
				this.CamShow -= 1f * Time.deltaTime;
				return;
			}
			this.SpeakingSteps = 2;
			FinalCam1.active = false;
			FinalCam2.active = true;
			this.CamShow = 3f;
		}
		if (this.SpeakingSteps == 2)
		{
			if (this.CamShow > 0f)
			{
				this.CamShow -= 1f * Time.deltaTime;
				return;
			}
			this.SpeakingSteps = 3;
			FinalCam2.active = false;
			FinalCam3.active = true;
			this.CamShow = 3f;
		}
		if (this.SpeakingSteps == 3)
		{
			if (this.CamShow > 0f)
			{
				this.CamShow -= 1f * Time.deltaTime;
				return;
			}
			// Thunder plays on entering steps 4, 5 and 6. The Thunder object is shown only during
			// the two 1-second shots.
			ThunderSound.Play();
			Thunder.active = true;
			this.SpeakingSteps = 4;
			FinalCam3.active = false;
			FinalCam4.active = true;
			this.CamShow = 1f;
		}
		if (this.SpeakingSteps == 4)
		{
			if (this.CamShow > 0f)
			{
				this.CamShow -= 1f * Time.deltaTime;
				return;
			}
			ThunderSound.Play();
			this.SpeakingSteps = 5;
			FinalCam4.active = false;
			FinalCam5.active = true;
			this.CamShow = 1f;
		}
		if (this.SpeakingSteps == 5)
		{
			if (this.CamShow > 0f)
			{
				this.CamShow -= 1f * Time.deltaTime;
				return;
			}
			ThunderSound.Play();
			Thunder.active = false;
			this.SpeakingSteps = 6;
			FinalCam5.active = false;
			FinalCam6.active = true;
			this.CamShow = 2f;
		}
		if (this.SpeakingSteps == 6)
		{
			if (this.CamShow > 0f)
			{
				this.CamShow -= 1f * Time.deltaTime;
				// King Melon rises 100 units per second, about 200 units over the 2-second shot.
				Vector3 position = KingMelon1.position;
				position.y += 100f * Time.deltaTime;
				KingMelon1.position = position;
				return;
			}
			this.SpeakingSteps = 7;
			Wilhelm.Play();
			FallingKingMelon.active = true;
			// The rising model is destroyed, and FallingKingMelon takes its place.
			UnityEngine.Object.Destroy(this.KingMelon1.gameObject);
			FinalCam6.active = false;
			FinalCam6B.active = true;
			this.CamShow = 2f;
		}
		// Step 0, the starting value, ends here, so nothing happens until SpeakingSteps becomes 1.
		// This class never sets it from 0.
		if (this.SpeakingSteps != 7)
		{
			return;
		}
		if (this.CamShow > 0f)
		{
			this.CamShow -= 1f * Time.deltaTime;
			return;
		}
		Credits1.active = true;
		DoneKingMelon.active = true;
		DoneKingMelonGround.active = true;
		UnityEngine.Object.Destroy(this.FallingKingMelon.gameObject);
		this.SpeakingSteps = 0;
		kiwiScript.Cutscene = 0;
		PlayerObject.animation.CrossFade("Idle");
		FinalCam6B.active = false;
		MainCam.active = true;
		FinalLamps.active = false;
		// Destroying the object means the ending cannot play again.
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
