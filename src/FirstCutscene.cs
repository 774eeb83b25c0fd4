/*
 * Opening conversation run by SpeakingSteps. Standing in the trigger freezes the player and starts
 * step 1. Update then types String1 with NPC sounds in the lower box and waits for E, then types
 * String2 with kiwi sounds in the upper box, waits for E and restores play. The end also activates
 * PCCOntrols and sets Status to 1, so the scene plays once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FirstCutscene : MonoBehaviour
{
	public GameObject KingMelonInsultsObject;

	/// <summary>
	/// Set to 1 after the scene ends. OnTriggerStay only starts the scene while it is 0.
	/// </summary>
	public int Status;

	/// <summary>
	/// The steps are separate ifs, so step 1 falls into 2, and 3 falls through 4 into 5, within one
	/// frame.
	/// </summary>
	public int SpeakingSteps;

	public GameObject PlayerObject;

	public GameObject KiwiCam;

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

	/// <summary>
	/// Rises 350 per second. Typing a character needs it above 8, so roughly one character every
	/// 0.023 seconds, but never more than one per frame.
	/// </summary>
	public float TypeWait;

	/// <summary>
	/// Position of the next character in FinalString. It stays equal to TypedString.Length because
	/// both are reset together.
	/// </summary>
	public int i;

	public int MugJump;

	/// <summary>
	/// Counts down 10 per second from 1, so the mug lifts back after about 0.1 seconds.
	/// </summary>
	public float MugJumpWait;

	public string String1;

	public string String2;

	public AudioSource KiwiSound1;

	public AudioSource KiwiSound2;

	public AudioSource KiwiSound3;

	public AudioSource NPCSound1;

	public AudioSource NPCSound2;

	public AudioSource NPCSound3;

	/// <summary>
	/// Counts down 10 per second. After each sound it restarts between 1 and 3.8, which means 0.1
	/// to 0.38 seconds until the next sound.
	/// </summary>
	public float SpeechSoundWait;

	public GameObject PressE;

	public GameObject PCCOntrols;

	public GameObject UpperText;

	public FirstCutscene()
	{
		this.sWidth = Screen.width;
		this.sHeight = Screen.height;
		this.TypedString = string.Empty;
		this.FinalString = string.Empty;
		this.i = 1;
		this.String1 = " ";
		this.String2 = " ";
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
			kiwiScript.Cutscene = 1;
			PlayerObject.animation.CrossFade("Idle");
			KiwiMug.active = true;
			NPCMug.active = true;
			UpperTextBubble.active = true;
			LowerTextBubble.active = true;
			MainCam.active = false;
			KiwiCam.active = false;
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
			// Typing runs until TypedString reaches FinalString's length. An empty line goes
			// straight to waiting for E.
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
				PressE.active = true;
				GUIText pressEText = (GUIText)PressE.GetComponent(typeof(GUIText));
				Vector2 pixelOffset = pressEText.pixelOffset;
				// Moves the prompt down by a quarter of the screen height, for example -180 pixels
				// at 720. Step 5 never changes it, so this offset also holds for the second
				// prompt.
				pixelOffset.y = -this.sHeight * 0.25f;
				pressEText.pixelOffset = pixelOffset;
				// GetKeyDown needs a fresh press, so the E that ends the first line does not also
				// skip the second.
				if (Input.GetKeyDown(KeyCode.E))
				{
					PressE.active = false;
					this.SpeakingSteps = 3;
				}
			}
		}
		if (this.SpeakingSteps == 3)
		{
			// Loads String2 and clears the typing state. Step 4 then turns on the kiwi camera in
			// the same frame.
			this.SpeakingSteps = 4;
			this.FinalString = this.String2;
			this.i = 0;
			this.TypedString = string.Empty;
			KiwiCam.active = false;
			NPCCam.active = false;
		}
		if (this.SpeakingSteps == 4)
		{
			this.SpeakingSteps = 5;
			KiwiCam.active = true;
			NPCCam.active = false;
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
		// Hands control back, hides the mugs and bubbles, restores MainCam, and turns on the
		// insults object and PCCOntrols.
		if (this.SpeakingSteps == 6)
		{
			this.SpeakingSteps = 0;
			kiwiScript.Cutscene = 0;
			PlayerObject.animation.CrossFade("Idle");
			KiwiMug.active = false;
			NPCMug.active = false;
			UpperTextBubble.active = false;
			LowerTextBubble.active = false;
			MainCam.active = true;
			KiwiCam.active = false;
			NPCCam.active = false;
			KingMelonInsultsObject.active = true;
			PCCOntrols.active = true;
			this.Status = 1;
		}
	}

	public void OnGUI()
	{
		this.sWidth = Screen.width;
		this.sHeight = Screen.height;
		// Font size is a fortieth of screen width, for example 40 at 1600 pixels.
		this.TextStyle.fontSize = this.sWidth / 40;
		// The box starts 0.05 right of UpperText's x as a screen fraction and is 70% of the width
		// wide. In step 5 it sits 2.5% down the screen, and in step 2 it sits 83% down.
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
		this.SpeechSoundWait -= 10f * Time.deltaTime;
		// The kiwi mug dips 0.005 and a new sound plays only when the countdown goes below 0.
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
			this.KiwiSound1.Stop();
			this.KiwiSound2.Stop();
			this.KiwiSound3.Stop();
			// soundNumber is 1 to 3, one value per clip.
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
		// Zeroes Gravitation, Jump and Attack before the scene. Requiring SpeakingSteps to be 0
		// keeps a running scene from restarting.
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
