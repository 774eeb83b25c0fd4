/*
 * Runs a two-line conversation as a step machine in SpeakingSteps. Standing in the trigger freezes
 * the player and sets step 1. Update then sets up the cameras, mugs and bubbles, types String1
 * with NPC sounds, can show GoalCam, types String2 with kiwi sounds and restores play, waiting for
 * E after each line. OnGUI draws the typed text, and Speech1 and Speech2 share MugJump with Update
 * to bob the speaking mug.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DialougeScript : MonoBehaviour
{
	public GameObject KingMelonInsultsObject;

	/// <summary>
	/// Stays 0 until the conversation has finished once, then becomes 1. OnTriggerStay only starts
	/// a conversation at 0.
	/// </summary>
	public int Status;

	/// <summary>
	/// 0 idle, 1 setup, 2 NPC typing, 3 line switch, 4 goal shot, 5 kiwi typing, 6 teardown. The
	/// checks are separate ifs, so a step that advances lets the next one run in the same frame.
	/// </summary>
	public int SpeakingSteps;

	public GameObject PlayerObject;

	public Transform KiwiPosition;

	public GameObject KiwiCam;

	public GameObject GoalCam;

	public GameObject NPCCam;

	public GameObject MainCam;

	public GUITexture KiwiMug;

	public GUITexture NPCMug;

	public GUITexture UpperTextBubble;

	public GUITexture LowerTextBubble;

	public GUIStyle TextStyle;

	public int sWidth;

	public int sHeight;

	public string TypedString;

	public string FinalString;

	public float TypeWait;

	/// <summary>
	/// Index of the next character of FinalString. It is reset together with TypedString, so it
	/// matches TypedString.Length while typing.
	/// </summary>
	public int i;

	/// <summary>
	/// Set to 1 while the speaking mug sits 0.005 lower after a sound. Update lifts the mug back
	/// and clears it.
	/// </summary>
	public int MugJump;

	public float MugJumpWait;

	public string String1;

	public string String2;

	public AudioSource KiwiSound1;

	public AudioSource KiwiSound2;

	public AudioSource KiwiSound3;

	public AudioSource NPCSound1;

	public AudioSource NPCSound2;

	public AudioSource NPCSound3;

	public float SpeechSoundWait;

	/// <summary>
	/// Seconds GoalCam is shown in step 4. The default of -1 skips the goal shot, because step 4
	/// moves on when GoalShow is not above 0.
	/// </summary>
	public float GoalShowSetting;

	private float GoalShow;

	public GameObject PressE;

	public GUIText UpperText;

	public DialougeScript()
	{
		this.sWidth = Screen.width;
		this.sHeight = Screen.height;
		this.TypedString = string.Empty;
		this.FinalString = string.Empty;
		this.i = 1;
		this.String1 = " ";
		this.String2 = " ";
		this.GoalShowSetting = -1f;
		this.GoalShow = -1f;
	}

	public void Start()
	{
		this.FinalString = this.String1;
	}

	public void Update()
	{
		KiwiScript kiwiScript = (KiwiScript)PlayerObject.gameObject.GetComponent(typeof(KiwiScript));
		if (this.SpeakingSteps == 1)
		{
			KingMelonInsults kingMelonInsults = (KingMelonInsults)KingMelonInsultsObject.gameObject.GetComponent(typeof(KingMelonInsults));
			kingMelonInsults.InsultStop();
			this.GoalShow = this.GoalShowSetting;
			kiwiScript.Cutscene = 1;
			PlayerObject.transform.position = KiwiPosition.position;
			PlayerObject.transform.rotation = KiwiPosition.rotation;
			PlayerObject.animation.CrossFade("Idle");
			KiwiMug.active = true;
			NPCMug.active = true;
			UpperTextBubble.active = true;
			LowerTextBubble.active = true;
			UpperText.active = true;
			MainCam.active = false;
			KiwiCam.active = false;
			GoalCam.active = false;
			NPCCam.active = true;
			this.SpeakingSteps = 2;
			this.FinalString = this.String1;
			this.i = 0;
			this.TypedString = string.Empty;
		}
		if (this.SpeakingSteps == 2)
		{
			if (this.MugJump == 1)
			{
				this.MugJumpWait -= 10f * Time.deltaTime;
				if (this.MugJumpWait < 0f)
				{
					Vector3 position = this.NPCMug.transform.position;
					position.y += 0.005f;
					this.NPCMug.transform.position = position;
					this.MugJump = 0;
				}
			}
			// TypeWait grows 350 per second, and a character is added once it exceeds 8, at most
			// one per frame. At 60 fps it grows about 5.8 per frame and passes 8 every second
			// frame, which gives about 30 characters per second.
			if (this.TypedString.Length < this.FinalString.Length)
			{
				Speech2();
				if (8f < this.TypeWait)
				{
					this.TypedString = RuntimeServices.op_Addition(this.TypedString, this.FinalString[this.i]);
					this.i++;
					this.TypeWait = 0f;
				}
				this.TypeWait += 350f * Time.deltaTime;
			}
			else
			{
				// Once the line is complete, the E prompt shows and waits for a fresh key press.
				PressE.active = true;
				if (Input.GetKeyDown(KeyCode.E))
				{
					PressE.active = false;
					this.SpeakingSteps = 3;
				}
			}
		}
		// Loads String2 and clears the typing state before the kiwi speaks. Step 4 then decides
		// which camera shows.
		if (this.SpeakingSteps == 3)
		{
			this.SpeakingSteps = 4;
			this.FinalString = this.String2;
			this.i = 0;
			this.TypedString = string.Empty;
			KiwiCam.active = false;
			NPCCam.active = false;
		}
		if (this.SpeakingSteps == 4)
		{
			// GoalShow counts down one per second while GoalCam is on. When it runs out, the kiwi
			// camera takes over.
			if (this.GoalShow > 0f)
			{
				GoalCam.active = true;
				this.GoalShow -= 1f * Time.deltaTime;
			}
			else
			{
				this.SpeakingSteps = 5;
				KiwiCam.active = true;
				GoalCam.active = false;
				NPCCam.active = false;
			}
		}
		if (this.SpeakingSteps == 5)
		{
			if (this.MugJump == 1)
			{
				this.MugJumpWait -= 10f * Time.deltaTime;
				if (this.MugJumpWait < 0f)
				{
					Vector3 position = this.KiwiMug.transform.position;
					position.y += 0.005f;
					this.KiwiMug.transform.position = position;
					this.MugJump = 0;
				}
			}
			if (this.TypedString.Length < this.FinalString.Length)
			{
				Speech1();
				if (8f < this.TypeWait)
				{
					this.TypedString = RuntimeServices.op_Addition(this.TypedString, this.FinalString[this.i]);
					this.i++;
					this.TypeWait = 0f;
				}
				this.TypeWait += 350f * Time.deltaTime;
			}
			else
			{
				PressE.active = true;
				if (Input.GetKeyDown(KeyCode.E))
				{
					PressE.active = false;
					this.SpeakingSteps = 6;
				}
			}
		}
		// Returns control to the player, hides the mugs and bubbles, restores MainCam and
		// reactivates the insults object.
		if (this.SpeakingSteps == 6)
		{
			this.SpeakingSteps = 0;
			kiwiScript.Cutscene = 0;
			PlayerObject.animation.CrossFade("Idle");
			KiwiMug.active = false;
			NPCMug.active = false;
			UpperTextBubble.active = false;
			LowerTextBubble.active = false;
			UpperText.active = true;
			MainCam.active = true;
			KiwiCam.active = false;
			NPCCam.active = false;
			KingMelonInsultsObject.active = true;
			this.Status = 1;
		}
	}

	public void OnGUI()
	{
		this.sWidth = Screen.width;
		this.sHeight = Screen.height;
		// Font size follows screen width, so 1280 pixels gives 32.
		this.TextStyle.fontSize = this.sWidth / 40;
		// The box starts 0.05 right of UpperText's x, scaled by width as a screen fraction. The
		// kiwi's line sits 2.5% down the screen and the NPC's sits 83% down.
		if (this.SpeakingSteps == 5)
		{
			GUI.Box(new Rect((UpperText.transform.position.x + 0.05f) * this.sWidth, this.sHeight * 0.025f, this.sWidth * 0.7f, this.sHeight), this.TypedString, this.TextStyle);
		}
		if (this.SpeakingSteps == 2)
		{
			GUI.Box(new Rect((UpperText.transform.position.x + 0.05f) * this.sWidth, this.sHeight * 0.83f, this.sWidth * 0.7f, this.sHeight), this.TypedString, this.TextStyle);
		}
	}

	public virtual void Speech1()
	{
		// Drops 10 per second and is reset to a value from 1 to 3.8. A new kiwi sound therefore
		// starts every 0.1 to 0.38 seconds while typing.
		this.SpeechSoundWait -= 10f * Time.deltaTime;
		if (this.SpeechSoundWait < 0f)
		{
			if (this.MugJump == 0)
			{
				Vector3 position = this.KiwiMug.transform.position;
				position.y -= 0.005f;
				this.KiwiMug.transform.position = position;
				this.MugJump = 1;
				this.MugJumpWait = 1f;
			}
			// All three clips are stopped first so that only one plays at a time.
			this.KiwiSound1.Stop();
			this.KiwiSound2.Stop();
			this.KiwiSound3.Stop();
			// The integer Range excludes the upper bound, so soundNumber is 1, 2 or 3.
			int soundNumber = UnityEngine.Random.Range(1, 4);
			if (soundNumber == 1)
			{
				this.KiwiSound1.Play();
			}
			if (soundNumber == 2)
			{
				this.KiwiSound2.Play();
			}
			if (soundNumber == 3)
			{
				this.KiwiSound3.Play();
			}
			this.SpeechSoundWait = UnityEngine.Random.Range(1f, 3.8f);
		}
	}

	public virtual void Speech2()
	{
		this.SpeechSoundWait -= 10f * Time.deltaTime;
		if (this.SpeechSoundWait < 0f)
		{
			if (this.MugJump == 0)
			{
				Vector3 position = this.NPCMug.transform.position;
				position.y -= 0.005f;
				this.NPCMug.transform.position = position;
				this.MugJump = 1;
				this.MugJumpWait = 1f;
			}
			this.NPCSound1.Stop();
			this.NPCSound2.Stop();
			this.NPCSound3.Stop();
			int soundNumber = UnityEngine.Random.Range(1, 4);
			if (soundNumber == 1)
			{
				this.NPCSound1.Play();
			}
			if (soundNumber == 2)
			{
				this.NPCSound2.Play();
			}
			if (soundNumber == 3)
			{
				this.NPCSound3.Play();
			}
			this.SpeechSoundWait = UnityEngine.Random.Range(1f, 3.8f);
		}
	}

	public virtual void OnTriggerStay(Collider col)
	{
		// Zeroing Gravitation, Jump and Attack stops the player mid-move. SpeakingSteps must be 0
		// so that a running conversation is not restarted every frame.
		if (col.gameObject.tag == "Player" && this.Status == 0 && this.SpeakingSteps == 0)
		{
			KiwiScript kiwiScript = (KiwiScript)PlayerObject.gameObject.GetComponent(typeof(KiwiScript));
			kiwiScript.Gravitation = 0;
			kiwiScript.Jump = 0;
			kiwiScript.Attack = 0;
			this.SpeakingSteps = 1;
		}
	}

	public virtual void Main()
	{
	}
}
