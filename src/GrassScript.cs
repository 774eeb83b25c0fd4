/*
 * Plays Rustle while the player stays in this trigger holding W, A, S or D, at most once every 0.3
 * seconds. Wait counts down in Update and resets to 0.3 on each play.
 */
using System;
using UnityEngine;

[Serializable]
public class GrassScript : MonoBehaviour
{
	public AudioSource Rustle;

	private float Wait;

	public GrassScript()
	{
		this.Wait = 0.3f;
	}

	public void Start()
	{
	}

	public void Update()
	{
		this.Wait -= 1f * Time.deltaTime;
	}

	public virtual void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "Player" && (Input.GetKey(KeyCode.W) && this.Wait < 0f || (Input.GetKey(KeyCode.A) && this.Wait < 0f || (Input.GetKey(KeyCode.S) && this.Wait < 0f || Input.GetKey(KeyCode.D) && this.Wait < 0f))))
		{
			Rustle.Play();
			this.Wait = 0.3f;
		}
	}

	public virtual void Main()
	{
	}
}
