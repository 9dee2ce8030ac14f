/*
 * Each call starts a "Fly" animation from its beginning on one idle animator taken from one of
 * three pools. An animator counts as idle when its current state's speed is below 0.5.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FakeAnims : MonoBehaviour
{
	public void CallImperial()
	{
		// Only the first three entries are checked, and the first idle one is used. If all three
		// are busy, the call does nothing.
		for (int i = 0; i < 3; i++)
		{
			if (this.Imperials[i].GetCurrentAnimatorStateInfo(0).speed < 0.5f)
			{
				this.Imperials[i].Play("Fly", 0, 0f);
				return;
			}
		}
	}

	public void CallCapsule()
	{
		for (int i = 0; i < 3; i++)
		{
			if (this.Capsules[i].GetCurrentAnimatorStateInfo(0).speed < 0.5f)
			{
				this.Capsules[i].Play("Fly", 0, 0f);
				return;
			}
		}
	}

	public void CallShuttle()
	{
		// Shuttles are picked at random, up to three times the pool size. Picks can repeat, so an
		// idle shuttle may be missed.
		for (int i = 0; i < this.Shuttle.Length * 3; i++)
		{
			int index = UnityEngine.Random.Range(0, this.Shuttle.Length);
			if (this.Shuttle[index].GetCurrentAnimatorStateInfo(0).speed < 0.5f)
			{
				this.Shuttle[index].Play("Fly", 0, 0f);
				return;
			}
		}
	}

	public Animator[] Imperials;

	public Animator[] Capsules;

	public Animator[] Shuttle;
}
