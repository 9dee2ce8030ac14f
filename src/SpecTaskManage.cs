/*
 * Shows one special task at a time, picked from the authority points, and keeps its progress bars
 * current. SetSpecTask stores the task index in the static CurrSQwest, hides every bar slot, then
 * shows the one, two or three bar group that matches how many of that task's requirement counts
 * are positive. About twice a second, LateUpdate copies the live game value for the current task
 * into the FillCnt arrays and checks whether each requirement is met; if so, it calls the honor
 * and speech routines. Both paths end in RefreshSpecFill, which writes the "have / need" texts and
 * bar fills. Every per-task array is indexed by CurrSQwest, which SetSpecTask only accepts from 0
 * to 14.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecTaskManage : MonoBehaviour
{
	private void OnEnable()
	{
		// A value above 0.5 makes the first LateUpdate after enabling refresh at once instead of
		// waiting half a second.
		this.TimerRefresh = 5f;
	}

	public void SetSpecTask()
	{
		// All slots are hidden first, so a task with fewer requirements does not leave bars from
		// the previous task visible.
		this.Fill1.SetActive(false);
		this.Fill2[0].SetActive(false);
		this.Fill2[1].SetActive(false);
		this.Fill3[0].SetActive(false);
		this.Fill3[1].SetActive(false);
		this.Fill3[2].SetActive(false);
		// At 30 points or more there is no task, and the panel is hidden.
		if (USER_UI.PointsOfAuthority < 30)
		{
			if (!USER_UI.SIMULATION)
			{
				// The index is the points minus 15, so 22 points gives task 7; below 15 points the
				// index is negative and the range check hides the panel.
				SpecTaskManage.CurrSQwest = USER_UI.PointsOfAuthority - 15;
				if (SpecTaskManage.CurrSQwest >= 0 && SpecTaskManage.CurrSQwest < 15)
				{
					// The localization key is "stask" plus the index, for example "stask7".
					this.QwestTitle.text = H_Localization.GetTextLang("stask" + SpecTaskManage.CurrSQwest.ToString(), "");
					if (!this.SpecQwestPanel.activeSelf)
					{
						this.SpecQwestPanel.SetActive(true);
					}
					// The count of positive requirements picks the layout: only the first gives
					// one bar, the first two give two bars, and all three give three bars; any
					// other pattern, such as a first requirement of 0, shows no bars.
					if (this.ReqCnt1[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt2[SpecTaskManage.CurrSQwest] <= 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] <= 0)
					{
						this.Fill1.SetActive(true);
						this.FillIcons1.sprite = this.FillIcn1[SpecTaskManage.CurrSQwest];
					}
					else if (this.ReqCnt1[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt2[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] <= 0)
					{
						this.Fill2[0].SetActive(true);
						this.Fill2[1].SetActive(true);
						this.FillIcons2[0].sprite = this.FillIcn1[SpecTaskManage.CurrSQwest];
						this.FillIcons2[1].sprite = this.FillIcn2[SpecTaskManage.CurrSQwest];
					}
					else if (this.ReqCnt1[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt2[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] > 0)
					{
						this.Fill3[0].SetActive(true);
						this.Fill3[1].SetActive(true);
						this.Fill3[2].SetActive(true);
						this.FillIcons3[0].sprite = this.FillIcn1[SpecTaskManage.CurrSQwest];
						this.FillIcons3[1].sprite = this.FillIcn2[SpecTaskManage.CurrSQwest];
						this.FillIcons3[2].sprite = this.FillIcn3[SpecTaskManage.CurrSQwest];
					}
					// Fills the bars now, so they do not stay empty until the next LateUpdate
					// tick.
					this.RefreshSpecFill();
					return;
				}
				if (this.SpecQwestPanel.activeSelf)
				{
					this.SpecQwestPanel.SetActive(false);
					return;
				}
			}
			else if (this.SpecQwestPanel.activeSelf)
			{
				// In simulation mode no special task is shown.
				this.SpecQwestPanel.SetActive(false);
				return;
			}
		}
		else if (this.SpecQwestPanel.activeSelf)
		{
			this.SpecQwestPanel.SetActive(false);
		}
	}

	public void RefreshSpecFill()
	{
		// Uses the same three tests as SetSpecTask, so each write lands in the group that is
		// currently visible.
		if (this.ReqCnt1[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt2[SpecTaskManage.CurrSQwest] <= 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] <= 0)
		{
			this.FillTxt1.text = this.FillCnt1[SpecTaskManage.CurrSQwest].ToString() + " / " + this.ReqCnt1[SpecTaskManage.CurrSQwest].ToString();
			// The fill is have divided by need, so 3 of 12 gives 0.25; Image clamps values above
			// 1, but the text can still read "15 / 12" for tasks that LateUpdate does not clamp.
			this.FillLine1.fillAmount = 1f / (float)this.ReqCnt1[SpecTaskManage.CurrSQwest] * (float)this.FillCnt1[SpecTaskManage.CurrSQwest];
			return;
		}
		if (this.ReqCnt1[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt2[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] <= 0)
		{
			this.FillTxt2[0].text = this.FillCnt1[SpecTaskManage.CurrSQwest].ToString() + " / " + this.ReqCnt1[SpecTaskManage.CurrSQwest].ToString();
			this.FillTxt2[1].text = this.FillCnt2[SpecTaskManage.CurrSQwest].ToString() + " / " + this.ReqCnt2[SpecTaskManage.CurrSQwest].ToString();
			this.FillLine2[0].fillAmount = 1f / (float)this.ReqCnt1[SpecTaskManage.CurrSQwest] * (float)this.FillCnt1[SpecTaskManage.CurrSQwest];
			this.FillLine2[1].fillAmount = 1f / (float)this.ReqCnt2[SpecTaskManage.CurrSQwest] * (float)this.FillCnt2[SpecTaskManage.CurrSQwest];
			return;
		}
		if (this.ReqCnt1[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt2[SpecTaskManage.CurrSQwest] > 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] > 0)
		{
			this.FillTxt3[0].text = this.FillCnt1[SpecTaskManage.CurrSQwest].ToString() + " / " + this.ReqCnt1[SpecTaskManage.CurrSQwest].ToString();
			this.FillTxt3[1].text = this.FillCnt2[SpecTaskManage.CurrSQwest].ToString() + " / " + this.ReqCnt2[SpecTaskManage.CurrSQwest].ToString();
			this.FillTxt3[2].text = this.FillCnt3[SpecTaskManage.CurrSQwest].ToString() + " / " + this.ReqCnt3[SpecTaskManage.CurrSQwest].ToString();
			this.FillLine3[0].fillAmount = 1f / (float)this.ReqCnt1[SpecTaskManage.CurrSQwest] * (float)this.FillCnt1[SpecTaskManage.CurrSQwest];
			this.FillLine3[1].fillAmount = 1f / (float)this.ReqCnt2[SpecTaskManage.CurrSQwest] * (float)this.FillCnt2[SpecTaskManage.CurrSQwest];
			this.FillLine3[2].fillAmount = 1f / (float)this.ReqCnt3[SpecTaskManage.CurrSQwest] * (float)this.FillCnt3[SpecTaskManage.CurrSQwest];
		}
	}

	private void Start()
	{
	}

	private void LateUpdate()
	{
		// Unscaled time keeps the refresh running even when the game's time scale is 0 or changed.
		this.TimerRefresh += Time.unscaledDeltaTime;
		// Throttles the work to about one pass every half second.
		if (this.TimerRefresh <= 0.5f)
		{
			return;
		}
		this.TimerRefresh = 0f;
		// Each case reads a different game counter for its task; single-requirement tasks write
		// only FillCnt1 and leave the other slots untouched.
		switch (SpecTaskManage.CurrSQwest)
		{
		case 0:
			// In simulation mode only the third link's population counts; otherwise the first
			// three links are summed.
			if (USER_UI.SIMULATION)
			{
				this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.TerraFuncLink[2].PopulationCount;
			}
			else
			{
				this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.TerraFuncLink[0].PopulationCount + USER_UI.singletone.TerraFuncLink[1].PopulationCount + USER_UI.singletone.TerraFuncLink[2].PopulationCount;
			}
			break;
		case 1:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.FortifGlobal;
			break;
		case 2:
			// Each growth value is rounded before the sum, so 1.4 three times gives 3, not 4.
			this.FillCnt1[SpecTaskManage.CurrSQwest] = Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[0].PopulationIncreasePow) + Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[1].PopulationIncreasePow) + Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[2].PopulationIncreasePow);
			break;
		case 3:
			// The slots map out of order: slot 1 reads index 1, slot 2 reads index 2 and slot 3
			// reads index 0.
			this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].LSignDateY[1];
			this.FillCnt2[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].LSignDateY[2];
			this.FillCnt3[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].LSignDateY[0];
			// Capped at the requirement, so a raw 9 against a need of 5 shows "5 / 5" and a full
			// bar.
			if (this.FillCnt1[SpecTaskManage.CurrSQwest] > this.ReqCnt1[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt1[SpecTaskManage.CurrSQwest] = this.ReqCnt1[SpecTaskManage.CurrSQwest];
			}
			if (this.FillCnt2[SpecTaskManage.CurrSQwest] > this.ReqCnt2[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt2[SpecTaskManage.CurrSQwest] = this.ReqCnt2[SpecTaskManage.CurrSQwest];
			}
			if (this.FillCnt3[SpecTaskManage.CurrSQwest] > this.ReqCnt3[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt3[SpecTaskManage.CurrSQwest] = this.ReqCnt3[SpecTaskManage.CurrSQwest];
			}
			break;
		case 4:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.SatteliteGlobal;
			break;
		case 5:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].Stats_Reserved2[5];
			this.FillCnt2[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].Stats_Reserved2[6];
			this.FillCnt3[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].Stats_Reserved2[7];
			if (this.FillCnt1[SpecTaskManage.CurrSQwest] > this.ReqCnt1[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt1[SpecTaskManage.CurrSQwest] = this.ReqCnt1[SpecTaskManage.CurrSQwest];
			}
			if (this.FillCnt2[SpecTaskManage.CurrSQwest] > this.ReqCnt2[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt2[SpecTaskManage.CurrSQwest] = this.ReqCnt2[SpecTaskManage.CurrSQwest];
			}
			if (this.FillCnt3[SpecTaskManage.CurrSQwest] > this.ReqCnt3[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt3[SpecTaskManage.CurrSQwest] = this.ReqCnt3[SpecTaskManage.CurrSQwest];
			}
			break;
		case 6:
			// The raw value is scaled by 70, so 2 becomes 140, and is then capped at the
			// requirement.
			this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].Stats_Reserved2[8] * 70;
			if (this.FillCnt1[SpecTaskManage.CurrSQwest] > this.ReqCnt1[SpecTaskManage.CurrSQwest])
			{
				this.FillCnt1[SpecTaskManage.CurrSQwest] = this.ReqCnt1[SpecTaskManage.CurrSQwest];
			}
			break;
		case 7:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.SolarRingGlobal;
			break;
		case 8:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].Stats_Reserved2[9];
			break;
		case 9:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.SolarScanerGlobal;
			this.FillCnt2[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[10].Stats_Reserved2[10];
			break;
		case 10:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.AllTERRA[11].PopulationCount;
			break;
		case 11:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.EcowallGlobal;
			break;
		case 12:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.WaterlineGlobal;
			break;
		case 13:
			// Same sum as task 0, but it also adds the link at index 4; index 3 is skipped, as it
			// is in the growth sum below.
			this.FillCnt1[SpecTaskManage.CurrSQwest] = USER_UI.singletone.TerraFuncLink[0].PopulationCount + USER_UI.singletone.TerraFuncLink[1].PopulationCount + USER_UI.singletone.TerraFuncLink[2].PopulationCount + USER_UI.singletone.TerraFuncLink[4].PopulationCount;
			this.FillCnt2[SpecTaskManage.CurrSQwest] = Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[0].PopulationIncreasePow) + Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[1].PopulationIncreasePow) + Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[2].PopulationIncreasePow) + Mathf.RoundToInt(USER_UI.singletone.TerraFuncLink[4].PopulationIncreasePow);
			break;
		case 14:
			this.FillCnt1[SpecTaskManage.CurrSQwest] = TERRA.BeaconGlobal;
			break;
		}
		// Completion means each fill count has reached its requirement; a trailing slot whose
		// requirement is 0 or less is not checked, so needs of 5 and 3 are met by fills of 5 and
		// 3.
		bool done = false;
		if (this.FillCnt1[SpecTaskManage.CurrSQwest] >= this.ReqCnt1[SpecTaskManage.CurrSQwest] && this.ReqCnt2[SpecTaskManage.CurrSQwest] <= 0 && this.ReqCnt3[SpecTaskManage.CurrSQwest] <= 0)
		{
			done = true;
		}
		else if (this.FillCnt1[SpecTaskManage.CurrSQwest] >= this.ReqCnt1[SpecTaskManage.CurrSQwest] && this.FillCnt2[SpecTaskManage.CurrSQwest] >= this.ReqCnt2[SpecTaskManage.CurrSQwest] && this.ReqCnt3[SpecTaskManage.CurrSQwest] <= 0)
		{
			done = true;
		}
		else if (this.FillCnt1[SpecTaskManage.CurrSQwest] >= this.ReqCnt1[SpecTaskManage.CurrSQwest] && this.FillCnt2[SpecTaskManage.CurrSQwest] >= this.ReqCnt2[SpecTaskManage.CurrSQwest] && this.FillCnt3[SpecTaskManage.CurrSQwest] >= this.ReqCnt3[SpecTaskManage.CurrSQwest])
		{
			done = true;
		}
		if (done)
		{
			// Completion is handed to the USER_UI singleton, and speech 0 is played.
			USER_UI.singletone.Honor_inc_spec();
			USER_UI.singletone.CallWomanSpeech(0);
		}
		// The bars are redrawn on every tick, whether or not the task was completed.
		this.RefreshSpecFill();
	}

	/// <summary>
	/// Active only while SetSpecTask finds a valid task index.
	/// </summary>
	public GameObject SpecQwestPanel;

	public Text QwestTitle;

	/// <summary>
	/// Requirement per task index; a value of 0 or less marks the slot as unused, which sets both
	/// the layout and the completion test.
	/// </summary>
	public int[] ReqCnt1;

	public int[] ReqCnt2;

	public int[] ReqCnt3;

	/// <summary>
	/// Current progress per task index, rewritten by LateUpdate from game state.
	/// </summary>
	public int[] FillCnt1;

	public int[] FillCnt2;

	public int[] FillCnt3;

	/// <summary>
	/// Icon per task index for the first slot; FillIcn2 and FillIcn3 serve the second and third
	/// slots.
	/// </summary>
	public Sprite[] FillIcn1;

	public Sprite[] FillIcn2;

	public Sprite[] FillIcn3;

	/// <summary>
	/// Group for a single requirement; Fill2 needs two elements and Fill3 needs three.
	/// </summary>
	public GameObject Fill1;

	public GameObject[] Fill2;

	public GameObject[] Fill3;

	public Image FillLine1;

	public Image[] FillLine2;

	public Image[] FillLine3;

	public Text FillTxt1;

	public Text[] FillTxt2;

	public Text[] FillTxt3;

	public Image FillIcons1;

	public Image[] FillIcons2;

	public Image[] FillIcons3;

	/// <summary>
	/// Static, so it is shared by every instance; it stays 0 until SetSpecTask runs.
	/// </summary>
	public static int CurrSQwest;

	private float TimerRefresh = 5f;
}
