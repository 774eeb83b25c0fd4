/*
 * Keeps KiwiScript.OnGround in step with contact between this trigger and ground-tagged colliders,
 * but only while Attack is 0. Landing zeroes the kiwi's velocity. If FallDamage is over 7, it also
 * bounces the kiwi with Jump 3, Gravitation 0.8 and HitWait 3, takes one HP, plays the hurt sound
 * and calls CheckHealt.
 */
using System;
using UnityEngine;

[Serializable]
public class Groundchecker : MonoBehaviour
{
	public GameObject Kiwi;

	public Groundchecker()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	public virtual void OnTriggerStay(Collider col)
	{
		if (col.gameObject.tag == "ground")
		{
			KiwiScript kiwiScript = (KiwiScript)Kiwi.gameObject.GetComponent(typeof(KiwiScript));
			if (kiwiScript.Attack == 0)
			{
				Kiwi.rigidbody.velocity = Vector3.zero;
				kiwiScript.OnGround = 1;
				if (kiwiScript.FallDamage > 7f)
				{
					Debug.Log("AUTSCH");
					kiwiScript.OnGround = 0;
					kiwiScript.Gravitation = 0.8f;
					kiwiScript.Jump = 3;
					kiwiScript.HitWait = 3f;
					kiwiScript.HP--;
					kiwiScript.KiwiAutschSound.Play();
					kiwiScript.CheckHealt();
				}
				// Cleared on every frame of ground contact, so a single landing causes damage at
				// most once.
				kiwiScript.FallDamage = 0;
			}
		}
	}

	public virtual void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "ground")
		{
			KiwiScript kiwiScript = (KiwiScript)Kiwi.gameObject.GetComponent(typeof(KiwiScript));
			if (kiwiScript.Attack == 0)
			{
				kiwiScript.OnGround = 0;
				Kiwi.animation.CrossFade("Fall");
			}
		}
	}

	public virtual void Main()
	{
	}
}
