/*
 * On each physics step, keeps particle emission switched on only while FromHere is active, and
 * writes the setting only when it differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class getEnaEmHere : MonoBehaviour
{
	private void Start()
	{
	}

	private void FixedUpdate()
	{
		if (this.MySelf.enableEmission != this.FromHere.activeSelf)
		{
			this.MySelf.enableEmission = this.FromHere.activeSelf;
		}
	}

	public GameObject FromHere;

	public ParticleSystem MySelf;
}
