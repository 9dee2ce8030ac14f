/*
 * Floating world-space label that rises at SpeedMoveUp, turns to the camera's Rot_Z yaw and fades
 * both its TextMesh and its child sprite. When both are transparent it deactivates for reuse if
 * OwnedByDrone is set, and destroys itself otherwise. Start stores the starting colours and
 * OnEnable restores them, so a reused label shows at full strength again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FadeText : MonoBehaviour
{
	private void Start()
	{
		if (this.MyText == null)
		{
			// Needs a TextMesh on this object and a SpriteRenderer on its first child.
			this.MyText = base.GetComponent<TextMesh>();
			this.MySprite = base.transform.GetChild(0).GetComponent<SpriteRenderer>();
			this.StartColorText = this.MyText.color;
			this.StartColorSprite = this.MySprite.color;
		}
	}

	private void OnEnable()
	{
		// On the first enable, OnEnable runs before Start, so MyText is still null and nothing is
		// reset.
		if (this.MyText != null)
		{
			this.MyText.color = this.StartColorText;
			this.MySprite.color = this.StartColorSprite;
		}
	}

	private void Update()
	{
		base.transform.Translate(0f, this.SpeedMoveUp * Time.deltaTime, 0f);
		base.transform.rotation = Quaternion.Euler(0f, H_camera.CurCamera.Rot_Z, 0f);
		Color textColor = this.MyText.color;
		textColor.a -= this.FadeSpeed * Time.deltaTime;
		this.MyText.color = textColor;
		Color spriteColor = this.MySprite.color;
		// The sprite fades at 80% of the text's rate, so it lasts longer. The label is removed
		// only when both have reached zero.
		spriteColor.a -= this.FadeSpeed * 0.8f * Time.deltaTime;
		this.MySprite.color = spriteColor;
		if (textColor.a <= 0f && spriteColor.a <= 0f)
		{
			if (this.OwnedByDrone)
			{
				base.gameObject.SetActive(false);
				return;
			}
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
	}

	private TextMesh MyText;

	private SpriteRenderer MySprite;

	private Color StartColorText;

	private Color StartColorSprite;

	public float SpeedMoveUp;

	public float FadeSpeed;

	public bool OwnedByDrone = true;
}
