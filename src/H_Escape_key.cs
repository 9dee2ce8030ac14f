/*
 * On Escape, or on H.Input_Click[1] while ReactOnRMB is set, this clicks the Button on the same
 * object. It does so only if the button is interactable and no object listed in CheckIfHided is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_Escape_key : MonoBehaviour
{
    public GameObject[] CheckIfHided;
    Button it;
    public bool ReactOnRMB = true;
    
    void Awake()
	{
		it = GetComponent<Button>();
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) || (H.Input_Click[1] && ReactOnRMB))
		{
            bool _Launch = true;

            if(CheckIfHided.Length>0)
            for (int r = 0; r < CheckIfHided.Length; r++)
            if(CheckIfHided[r].activeSelf)
			{
                _Launch = false; break;
            }
            
			if (_Launch && it.interactable)
			{
				it.onClick.Invoke();
			}
		}
    }
}
