/*
 * Fades the Image's starting alpha out with acceleration in unscaled time, then deactivates the
 * object. OnEnable resets the fade so every activation plays it again. With FadeAccel at 0.04,
 * visibility after t seconds is about 1 - 0.02t², which reaches zero near 7 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class fadeout : MonoBehaviour
{
	private void Start()
	{
		this.Mys = base.GetComponent<Image>();
		this.start = this.Mys.color;
	}

	private void OnEnable()
	{
		this.StartVis = 1f;
		this.FadeOutSpd = 0f;
	}

	private void Update()
	{
		this.FadeOutSpd += this.FadeAccel * Time.unscaledDeltaTime;
		this.StartVis -= this.FadeOutSpd * Time.unscaledDeltaTime;
		Color color = this.start;
		color.a *= this.StartVis;
		this.Mys.color = color;
		if (this.StartVis <= 0f)
		{
			base.gameObject.SetActive(false);
		}
	}

	public float FadeOutSpd;

	public float FadeAccel = 0.04f;

	public float StartVis = 1f;

	private Image Mys;

	private Color start;
}
