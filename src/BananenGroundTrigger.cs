/*
 * Kills the linked banana enemy when the player is inside this trigger with KiwiScript.Attack at
 * 2. It calls EnemyDeath only while BananeScript.Status is still 0.
 */
using System;
using UnityEngine;

[Serializable]
public class BananenGroundTrigger : MonoBehaviour
{
	public GameObject Enemy;

	public GameObject PlayerObject;

	public BananenGroundTrigger()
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
		BananeScript bananeScript = (BananeScript)Enemy.gameObject.GetComponent(typeof(BananeScript));
		KiwiScript kiwiScript = (KiwiScript)PlayerObject.gameObject.GetComponent(typeof(KiwiScript));
		if (col.tag == "Player" && bananeScript.Status == 0 && kiwiScript.Attack == 2)
		{
			bananeScript.EnemyDeath();
		}
	}

	public virtual void Main()
	{
	}
}
