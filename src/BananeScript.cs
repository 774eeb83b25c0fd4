using System;
using UnityEngine;

/// <summary>
/// Banana enemy: Status 0 while alive; EnemyDeath sets 1 so it dies once, and removes it.
/// </summary>
[Serializable]
public class BananeScript : MonoBehaviour
{
	public int Status;

	public BananeScript()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	public virtual void EnemyDeath()
	{
		this.Status = 1;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main()
	{
	}
}
