/*
 * When the player touches this object while KiwiScript.Attack is 2, it turns both eye objects'
 * LookAtTarget toward itself, disables Beter's DialougeScript, activates CutsceneObject and starts
 * sinking. Status goes 0, 1, 2, and the contact check needs 0, so this fires once.
 */
using System;
using UnityEngine;

[Serializable]
public class AppleScript : MonoBehaviour
{
	public GameObject PlayerObject;

	public GameObject CutsceneObject;

	public GameObject Beter;

	public GameObject BeterAuge1;

	public GameObject BeterAuge2;

	private int Status;

	public AppleScript()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (this.Status == 1)
		{
			// Moves 20 units per second against its own up axis. The move stops once local y drops
			// below 8.
			this.transform.position = this.transform.position + this.transform.up * -20f * Time.deltaTime;
			if (this.transform.localPosition.y < 8f)
			{
				this.Status = 2;
			}
		}
	}

	public virtual void OnCollisionStay(Collision col)
	{
		KiwiScript kiwiScript = (KiwiScript)PlayerObject.gameObject.GetComponent(typeof(KiwiScript));
		if (col.gameObject.tag == "Player" && this.Status == 0 && kiwiScript.Attack == 2)
		{
			LookAtTarget lookAtTarget = (LookAtTarget)BeterAuge1.gameObject.GetComponent(typeof(LookAtTarget));
			lookAtTarget.Target = this.transform;
			LookAtTarget lookAtTarget2 = (LookAtTarget)BeterAuge2.gameObject.GetComponent(typeof(LookAtTarget));
			lookAtTarget2.Target = this.transform;
			((DialougeScript)Beter.gameObject.GetComponent(typeof(DialougeScript))).enabled = false;
			CutsceneObject.active = true;
			this.Status = 1;
		}
	}

	public virtual void Main()
	{
	}
}
