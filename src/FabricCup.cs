/*
 * Opens a fan of child transforms when the linked BLD holds none of goods 20 to 28, and closes it
 * when it holds any of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FabricCup : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		for (int i = 1; i < this.Childs.Length; i++)
		{
			// Child 0 is skipped. With Open at 1, child i turns to -29 + 5.8·i degrees (child 5
			// sits at about 0°). As Open falls, child i moves up to 0.03·i further along local z.
			this.Childs[i].localRotation = Quaternion.Euler(0f, -29f + i * this.Open * 5.8f, 0f);
			this.Childs[i].localPosition = new Vector3(-3.51f, -3.51f, -10.56f + (1f - this.Open) * 0.03f * i);
		}
		// Adds up Tov indices 20 through 28, so Tov needs at least 29 entries.
		int cargoSum = this.MyBlled.Tov[20] + this.MyBlled.Tov[21] + this.MyBlled.Tov[22] + this.MyBlled.Tov[23] + this.MyBlled.Tov[24] + this.MyBlled.Tov[25] + this.MyBlled.Tov[26] + this.MyBlled.Tov[27] + this.MyBlled.Tov[28];
		if (cargoSum > 0)
		{
			H.Fade(ref this.Open, 0f, 0.1f);
			return;
		}
		// If the total is negative, Open stays as it is.
		if (cargoSum == 0)
		{
			H.Fade(ref this.Open, 1f, 0.1f);
		}
	}

	public Transform[] Childs;

	public float Open;

	public global::BLD MyBlled;
}
