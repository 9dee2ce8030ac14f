/*
 * Turns on up to four bridge objects based on the length of the linked TERRA's AllBldsBOOL array,
 * rechecked every 20 seconds of physics time.
 */
using UnityEngine;

public class subbridgeConnector : MonoBehaviour
{
	private void OnEnable()
	{
		// Starting at 20 makes the first FixedUpdate refresh at once.
		this.refreshTimer = 20f;
		for (int i = 0; i < this.Bridges.Length; i++)
		{
			this.Bridges[i].SetActive(false);
		}
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		this.refreshTimer += Time.deltaTime;
		if (this.refreshTimer > 20f)
		{
			this.refreshTimer = 0f;
			// The thresholds add up, so a length of 13 shows bridges 0 and 1; Bridges needs at
			// least four elements.
			this.Bridges[0].SetActive(this.TerrLinkk.AllBldsBOOL.Length > 5);
			this.Bridges[1].SetActive(this.TerrLinkk.AllBldsBOOL.Length > 12);
			this.Bridges[2].SetActive(this.TerrLinkk.AllBldsBOOL.Length > 20);
			this.Bridges[3].SetActive(this.TerrLinkk.AllBldsBOOL.Length > 32);
		}
	}

	[SerializeField]
	private GameObject[] Bridges;

	[SerializeField]
	private TERRA TerrLinkk;

	private float refreshTimer;
}
