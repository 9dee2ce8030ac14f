/*
 * Shows the save slots by checking the persistent data folder for a screenshot file for each slot
 * index, and lets the player delete a slot or start play from one. OnEnable refreshes each slot's
 * icon, visibility, delete button and timestamp. ClickDelete asks for confirmation before removing
 * both files of a slot. CLickOnSlot, only outside gameplay, stores the slot, swaps the menu
 * buttons and, behind a black screen, either loads that save or starts a new game.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.IO;

public class ShowSaveGames : MonoBehaviour {
    /// <summary>
    /// Slot-indexed arrays: element i of each belongs to save slot i, and OnEnable walks
    /// SaveIcons.Length, so the other arrays must be at least that long.
    /// </summary>
    public Image[] SaveIcons;
    public GameObject[] SaveDeleteBtns;
    public GameObject[] SaveBtnWhole;
    public Text[] SaveTime;
    public Sprite SaveIconEmpty;
    public GameObject SlotsWindow;

    public void ClickDelete(int ID)
    {
        // The files are deleted only if the player confirms; the "no" choice passes null.
        H.H_delegate action = delegate
        {
            File.Delete(Application.persistentDataPath + "/save13" + ID + ".jpg");
            File.Delete(Application.persistentDataPath + "/save13" + ID + ".save");
            SaveIcons[ID].sprite = SaveIconEmpty;
            // Hides the icon's parent, removing the whole slot entry from view.
            SaveIcons[ID].transform.parent.gameObject.SetActive(false);
            SaveDeleteBtns[ID].SetActive(false);
        };
        H.Message_Show("ReallyDelete", "yes", "no", action, null);
    }
    public void CLickOnSlot(int ID)
    {
        // Slot clicks do nothing during gameplay, so a game starts only from the menu.
        if (H.Main_Gameplay == false)
        {
            H_SAVE_LOAD.SAVESLOT = ID;
            //hide this
            H.singletone.Menu.SetActive(false);
            SlotsWindow.SetActive(false);
            H.singletone.Menu_Play.SetActive(false);
            H.singletone.Menu_Resume.SetActive(true);
            //change to exit
            H.singletone.Menu_ExitGame.SetActive(false);
            H.singletone.Menu_ExitToMenu.SetActive(true);

            if (USER_UI.singletone == null)
            {
                // Makes sure USER_UI.singletone is set before the delayed action uses it.
                USER_UI.singletone = H.singletone.SetSingletone;
            }
            H.H_delegate action = delegate
            {
                RenderSettings.fogDensity = 0.0019f;

                // A slot loads only if its button is active, which OnEnable sets from the
                // screenshot existing; ID -1 or an empty slot starts a new game instead.
                if (ID != -1 && SaveBtnWhole[ID].activeSelf)
                {
                    H_camera.ChangeCamera("H_Camera_Main");
                    H_SAVE_LOAD.LOAD(false, true);
                    H.singletone.UserUI.SetActive(true);
                }
                else
                {
                    // New game: reset the task and autosave timer, generate the location, then
                    // either play the intro cinematic or set up the game camera, depending on the
                    // cutscene setting.
                    Campain.CurrentTaskID = -1;
                    USER_UI.AutoSaveTimer = 0;
                    H.singletone.UserUI.SetActive(true);
                    USER_UI.singletone.GenLocation();
                    if (H.singletone.Settings_Cutscenes.isOn == true)
                    {
                        USER_UI.singletone.RunCinematic(0);
                    }
                    else
                    {
                        USER_UI.singletone.SetGameCamera();
                        H.Show_Cursor();
                        USER_UI.singletone.CinamaticUI.SetActive(false);
                        USER_UI.singletone.transform.GetChild(0).gameObject.SetActive(true);
                        USER_UI.singletone.SetCamDefault();
                    }

                    //Main music
                    H_Sound_Music.playTrack(0);

                    USER_UI.singletone.ModeWindow.SetActive(true);
                    USER_UI.singletone.SetMode(1);
                }
                // Set in both branches so later slot clicks are ignored.
                H.Main_Gameplay = true;
                if (H.singletone.Menu_BG_3D != null) { H.singletone.Menu_BG_3D.SetActive(false); }
            };



            // The action runs through the black-screen transition, not at once.
            H.singletone.BlackScreen(action, false);
        }

    }
    void OnEnable()
    {

        for (int i = 0; i < SaveIcons.Length; i++)
        {

            // The .jpg screenshot, not the .save file, decides whether a slot counts as used, and
            // its last write time is shown as the save time.
            if (File.Exists(Application.persistentDataPath + "/save13" + i + ".jpg"))
            {
                SaveBtnWhole[i].SetActive(true);
                SaveIcons[i].sprite = Img2Sprite.instance.LoadNewSprite(Application.persistentDataPath + "/save13" + i + ".jpg", 100f);
                if (SaveDeleteBtns[i] != null) { SaveDeleteBtns[i].SetActive(true); }

                System.DateTime DT = System.IO.File.GetLastWriteTime(Application.persistentDataPath + "/save13" + i + ".jpg");

                // Slot 8 is labelled as the autosave. Month and minute are padded to two digits
                // and day and hour are not, so day 3, month 3 at 9:05 gives "3/03 <weekday> 9:05".
                if (i == 8)
                {
                    SaveTime[i].text = "Autosave: " + DT.Day + "/" + DT.Month.ToString("00") + " " + DT.DayOfWeek + " " + DT.Hour + ":" + DT.Minute.ToString("00");
                }
                else
                {
                    SaveTime[i].text = DT.Day + "/" + DT.Month.ToString("00") + " " + DT.DayOfWeek + " " + DT.Hour + ":" + DT.Minute.ToString("00");
                }
            }
            else
            {
                // Empty slot: reset the icon and hide the button so clicking it cannot load.
                SaveIcons[i].sprite = SaveIconEmpty;
                SaveBtnWhole[i].SetActive(false);
                if (SaveDeleteBtns[i] != null) { SaveDeleteBtns[i].SetActive(false); }
            }
        }
    }

}
