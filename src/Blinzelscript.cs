/*
 * Makes the eyes blink. Wait climbs one per second, the lid texture shows past 4 seconds, and at
 * 4.2 the open-eye texture returns and Wait restarts.
 */
using System;
using UnityEngine;

[Serializable]
public class Blinzelscript : MonoBehaviour
{
	public Texture AugenTexture;

	public Texture AugenLiedTexture;

	public float Wait;

	public Blinzelscript()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
		this.Wait += 1f * Time.deltaTime;
		if (this.Wait > 4f)
		{
			this.gameObject.renderer.material.mainTexture = AugenLiedTexture;
			if (this.Wait > 4.2f)
			{
				this.gameObject.renderer.material.mainTexture = AugenTexture;
				this.Wait = 0f;
			}
		}
	}

	public virtual void Main()
	{
	}
}
