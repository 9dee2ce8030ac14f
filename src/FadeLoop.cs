/*
 * Pulses the Image in red over and over. The factor falls at 1.5 per unscaled second from 1.1 to
 * below -0.1 and then restarts, about every 0.8 seconds, and it keeps going while game time is
 * paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeLoop : MonoBehaviour
{
	private void Start()
	{
		this.MySelf = base.GetComponent<Image>();
	}

	private void Update()
	{
		this.NotEnoughtFadeOut -= 1.5f * Time.unscaledDeltaTime;
		if (this.NotEnoughtFadeOut < -0.1f)
		{
			this.NotEnoughtFadeOut = 1.1f;
		}
		this.MySelf.color = Color.red * this.NotEnoughtFadeOut;
	}

	private float NotEnoughtFadeOut;

	private Image MySelf;
}
