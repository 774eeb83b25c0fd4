using System;
using UnityEngine;

[Serializable]
public class GameStartScript : MonoBehaviour
{
	public GameObject KingMelonInsultsObject;

	public GameObject Logo;

	public GameObject CopyRight;

	public GameObject PressStart;

	public GameObject Kiwi;

	public GameObject MainCam;

	public float Wait;

	public int Move;

	public GameStartScript()
	{
		this.Wait = 2f;
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
		{
			UnityEngine.Object.Destroy(CopyRight.gameObject);
			UnityEngine.Object.Destroy(Logo.gameObject);
			UnityEngine.Object.Destroy(PressStart.gameObject);
			Kiwi.active = true;
			MainCam.active = true;
			KingMelonInsultsObject.active = true;
			UnityEngine.Object.Destroy(this.gameObject);
		}
		this.Wait -= 2f * Time.deltaTime;
		if (this.Wait < 0f)
		{
			Logo.active = true;
		}
		// True from the first frame, so this object slides down 2 units per second until Move
		// becomes 2 after 32 seconds.
		if (this.Wait < 2f)
		{
			this.Move = 1;
		}
		if (this.Wait < -12f)
		{
			CopyRight.active = true;
		}
		if (this.Wait < -22f)
		{
			PressStart.active = true;
		}
		if (this.Wait < -62f)
		{
			this.Move = 2;
		}
		if (this.Move == 1)
		{
			Vector3 position = this.transform.position;
			position.y -= 2f * Time.deltaTime;
			this.transform.position = position;
		}
	}

	public virtual void Main()
	{
	}
}
