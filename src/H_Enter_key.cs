/*
 * When Return or keypad Enter is pressed, this clicks the Button on the same object. It does so
 * only if the button is interactable and no object listed in CheckIfHided is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_Enter_key : MonoBehaviour
{
    public GameObject[] CheckIfHided;
    Button it;
    
    void Awake()
	{
		it = GetComponent<Button>();
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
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
