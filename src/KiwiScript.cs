using System;
using UnityEngine;

/// <summary>
/// The hero: attacks while the left mouse button is held and gathers fall damage in the air, both
/// only while no cutscene runs; at 0 HP the level starts over.
/// </summary>
[Serializable]
public class KiwiScript : MonoBehaviour
{
	public int HP;

	public int Attack;

	public int Jump;

	public int OnGround;

	public int Cutscene;

	public float Gravitation;

	public float FallDamage;

	public float HitWait;

	public AudioSource KiwiAutschSound;

	public KiwiScript()
	{
		this.HP = 3;
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (this.Cutscene == 0)
		{
			if (Input.GetKey(KeyCode.Mouse0))
			{
				this.Attack = 2;
			}
			else
			{
				this.Attack = 0;
			}
			// 10 per second, so Groundchecker's limit of 7 is a fall of more than 0.7 s.
			if (this.OnGround == 0)
			{
				this.FallDamage += 10f * Time.deltaTime;
			}
		}
	}

	public virtual void CheckHealt()
	{
		if (this.HP <= 0)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public virtual void Main()
	{
	}
}
