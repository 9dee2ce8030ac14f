/*
 * Shows a hint while the pointer hovers. Awake adds an EventTrigger whose pointer enter and exit
 * call StartHint and EndHint, makes every Image and Text directly under HintLink transparent and
 * hides HintLink. StartHint enables the component, so Update counts unscaled time. After 0.2 s
 * Update activates HintLink and passes each child's alpha to H.FadeTF on every frame. EndHint,
 * which OnDisable also calls, sets the children back to zero alpha and hides HintLink.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class H_HaveHint : MonoBehaviour
{
    const float HintTime = 0.2f;
    public GameObject HintLink;

    float showTimer;
    public void StartHint()
    {
        // The timer is reset on every enter, so each hover waits the full HintTime again.
        enabled = true;
        showTimer = 0;
    }
    public void EndHint()
    {
        enabled = false;

        // Only direct children of HintLink are reset, and deeper descendants keep their alpha.
        for (int ii = 0; ii < HintLink.transform.childCount; ii++)
        {
            if (HintLink.transform.GetChild(ii).GetComponent<Image>() != null)
            {
                Color r = HintLink.transform.GetChild(ii).GetComponent<Image>().color;
                r.a = 0;
                HintLink.transform.GetChild(ii).GetComponent<Image>().color = r;
            }
            if (HintLink.transform.GetChild(ii).GetComponent<Text>() != null)
            {
                Color r = HintLink.transform.GetChild(ii).GetComponent<Text>().color;
                r.a = 0;
                HintLink.transform.GetChild(ii).GetComponent<Text>().color = r;
            }            
        }
        HintLink.SetActive(false);
    }
    void Awake()
    {
        // Without a HintLink no trigger is added, so pointer events never start the hint.
        if (HintLink != null)
        {
            EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerEnter;
            entry.callback.AddListener((eventData) => { StartHint(); });
            trigger.triggers.Add(entry);

            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            entry2.eventID = EventTriggerType.PointerExit;
            entry2.callback.AddListener((eventData) => { EndHint(); });
            trigger.triggers.Add(entry2);


            for (int i = 0; i < HintLink.transform.childCount; i++)
            {
                if (HintLink.transform.GetChild(i).GetComponent<Image>() != null)
                {
                    Color r = HintLink.transform.GetChild(i).GetComponent<Image>().color;
                    r.a = 0;
                    HintLink.transform.GetChild(i).GetComponent<Image>().color = r;
                }

                if (HintLink.transform.GetChild(i).GetComponent<Text>() != null)
                {
                    Color r = HintLink.transform.GetChild(i).GetComponent<Text>().color;
                    r.a = 0;
                    HintLink.transform.GetChild(i).GetComponent<Text>().color = r;
                }
            }
            HintLink.SetActive(false);
        }
        // The component starts disabled, so Update runs only between StartHint and EndHint.
        enabled = false;
    }
    void OnDisable()
    {
        EndHint();
    }
    void Update()
    {
        // Unscaled time keeps the delay running while Time.timeScale is 0.
        showTimer += Time.unscaledDeltaTime;
        if (H.Input_Down[0])
        {
            // When H.Input_Down[0] is set the timer drops to -0.6, so 0.8 s more must pass before
            // the hint shows.
            showTimer = -0.6f;
        }
        if(showTimer > HintTime)
        {
            if(!HintLink.activeSelf)
            {
                HintLink.SetActive(true);
            }
            for (int ii = 0; ii < HintLink.transform.childCount; ii++)
            {
                if (HintLink.transform.GetChild(ii).GetComponent<Image>() != null)
                {
                    Color r = HintLink.transform.GetChild(ii).GetComponent<Image>().color;
                    // H.FadeTF gets target 1 in both cases, with rate 5.5 for images and 6 for
                    // texts.
                    H.FadeTF(ref r.a, 1, 5.5f);
                    HintLink.transform.GetChild(ii).GetComponent<Image>().color = r;
                }
                if (HintLink.transform.GetChild(ii).GetComponent<Text>() != null)
                {
                    Color r = HintLink.transform.GetChild(ii).GetComponent<Text>().color;
                    H.FadeTF(ref r.a, 1, 6);
                    HintLink.transform.GetChild(ii).GetComponent<Text>().color = r;
                }
            }
        }
    }
}
