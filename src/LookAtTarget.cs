using System;
using UnityEngine;

/// <summary>
/// Turns this object to face Target every frame.
/// </summary>
[Serializable]
public class LookAtTarget : MonoBehaviour
{
	public Transform Target;

	public LookAtTarget()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
		this.transform.LookAt(this.Target);
	}

	public virtual void Main()
	{
	}
}
