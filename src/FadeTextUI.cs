/*
 * Pop-up UI message. CallMe sets the text and puts the object back at its saved start position.
 * Update then moves it upward and scales the text and background colours by a falling Alpha, using
 * unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeTextUI : MonoBehaviour
{
	public void CallMe(string writeIt)
	{
		this.MyText.text = writeIt;
		base.gameObject.SetActive(true);
		// Starting at 1.5 keeps the colours above full strength until Alpha drops below 1, and
		// only then do they begin to dim.
		this.Alpha = 1.5f;
		// StartPos is saved in Awake. If it was zero, the current position is recorded instead of
		// being restored.
		if (this.StartPos != Vector3.zero)
		{
			base.transform.localPosition = this.StartPos;
			return;
		}
		this.StartPos = base.transform.localPosition;
	}

	private void Awake()
	{
		this.StartPos = base.transform.localPosition;
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
		base.transform.Translate(0f, this.SpeedMoveUp * Time.unscaledDeltaTime, 0f);
		this.Alpha -= this.FadeSpeed * Time.unscaledDeltaTime;
		this.MyText.color = this.startColorText * this.Alpha;
		this.MySprite.color = this.startColorBG * this.Alpha;
		// Once Alpha goes negative only the background is hidden; this object itself stays active.
		if (this.Alpha < 0f)
		{
			this.MySprite.gameObject.SetActive(false);
		}
	}

	public Text MyText;

	public Image MySprite;

	public float SpeedMoveUp;

	public float FadeSpeed;

	private Vector3 StartPos;

	public float Alpha = 1f;

	public Color startColorBG;

	public Color startColorText;
}
