/*
 * Adds two EventTrigger handlers at Start, so an EventTrigger component is required. A
 * right-button pointer-up toggles sleep on BuildHere through USER_UI. A pointer-enter fills the
 * building hint with its localized name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class grid : MonoBehaviour
{
	private void Start()
	{
		EventTrigger trigger = base.GetComponent<EventTrigger>();
		EventTrigger.Entry upEntry = new EventTrigger.Entry();
		EventTrigger.Entry enterEntry = new EventTrigger.Entry();
		upEntry.eventID = EventTriggerType.PointerUp;
		upEntry.callback.AddListener(delegate(BaseEventData eventData)
		{
			// Needs the main UI to be active and the right button held or just released. The
			// toggle is skipped while H.Input_Moving[1] is set.
			if (USER_UI.singletone.gameObject.activeSelf && (Input.GetMouseButton(1) || Input.GetMouseButtonUp(1)) && !H.Input_Moving[1] && this.BuildHere != null)
			{
				USER_UI.singletone.BuildSleepToggle(this.BuildHere);
			}
		});
		trigger.triggers.Add(upEntry);
		enterEntry.eventID = EventTriggerType.PointerEnter;
		enterEntry.callback.AddListener(delegate(BaseEventData eventData)
		{
			if (this.BuildHere != null)
			{
				USER_UI.singletone.BldHint.SetActive(true);
				// When the building is under construction (BuildIt other than -1), the hint shows
				// the target building's name plus the short under-construction text. It returns
				// before the BuildWas part is added.
				if (this.BuildHere.BuildIt != -1)
				{
					USER_UI.singletone.BldHintName.text = (H_Localization.GetTextLang("Name" + this.BuildHere.BuildIt.ToString(), "") + H_Localization.GetTextLang("UnderConstructShort", ""));
					return;
				}
				USER_UI.singletone.BldHintName.text = H_Localization.GetTextLang("Name" + this.BuildHere.BuildID.ToString(), "");
				// A BuildWas of 0 or more adds the previous building's name in parentheses.
				if (this.BuildHere.BuildWas >= 0)
				{
					USER_UI.singletone.BldHintName.text += " (" + H_Localization.GetTextLang("Name" + this.BuildHere.BuildWas.ToString(), "") + ")";
				}
			}
			else
			{
				// Pointing at a cell with no building hides the hint.
				USER_UI.singletone.BldHint.SetActive(false);
			}
		});
		trigger.triggers.Add(enterEntry);
	}

	public int sizeX = 1;

	public int sizeY = 1;

	public BLD BuildHere;
}
