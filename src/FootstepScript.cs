/*
 * Plays FootStep once each time this trigger enters a collider tagged "ground", not while it stays
 * in contact.
 */
using System;
using UnityEngine;

[Serializable]
public class FootstepScript : MonoBehaviour
{
	public AudioSource FootStep;

	public FootstepScript()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "ground")
		{
			FootStep.Play();
		}
	}

	public virtual void Main()
	{
	}
}
