/*
 * Drives a law document panel for the terrain at USER_UI.StatTerraID. The law shown is held in the
 * static CurrentLawLookID, so every panel shares it; SetLawID sets it. Refresh, also run on
 * enable, fills the localized title and text, the signing date and the buttons, and shows the icon
 * at that index. SignOnOff activates or revokes the law, stamped with the current rule date.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rex : MonoBehaviour {

    static int CurrentLawLookID;
    public GameObject[] DocIconSetup;
    public Text LawTitle, LawDescr;
    public GameObject LawSign;
    public Text LawDate;
    public GameObject BtnSign, BtnDeactivate;

    public void SetLawID(int setID){
        CurrentLawLookID = setID;
    }

    public void SignOnOff(bool setit){
 
        // Writes the flag and date before Refresh, so the panel shows the new state.
        USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LActive[CurrentLawLookID] = setit;
        USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LSignDateY[CurrentLawLookID] = USER_UI.singletone.YerOfRule;
        USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LSignDateM[CurrentLawLookID] = USER_UI.singletone.MonOfRule;
        USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LSignDateD[CurrentLawLookID] = USER_UI.singletone.DayOfRule;
  
        Refresh();
        USER_UI.TerraCheck = 50f;
        USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].statsRefresh = 1;

    }

    public void Refresh(){

        LawTitle.text = H_Localization.GetTextLang("LawTit" + CurrentLawLookID.ToString(), "Q");
        LawDescr.text = H_Localization.GetTextLang("LawDes" + CurrentLawLookID.ToString(), "QQ");

        if (USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LActive[CurrentLawLookID])
        {
            // The date reads as day, localized month name, then year.
            LawDate.text = USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LSignDateD[CurrentLawLookID].ToString()
                + " " + H_Localization.GetTextLang("Month_" + USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LSignDateM[CurrentLawLookID].ToString(), "wasas")
                + " " + USER_UI.singletone.AllTERRA[USER_UI.StatTerraID].LSignDateY[CurrentLawLookID].ToString();
            LawSign.SetActive(true);
            BtnSign.SetActive(false);
            BtnDeactivate.SetActive(true);
        }
        else
        {
            LawDate.text = "";
            LawSign.SetActive(false);
            BtnSign.SetActive(true);
            BtnDeactivate.SetActive(false);
        }
        

        for (int i = 0; i < DocIconSetup.Length; i++) {
            DocIconSetup[i].SetActive(false);
        }
        // DocIconSetup needs an entry for every law ID.
        DocIconSetup[CurrentLawLookID].SetActive(true);

    }


    void OnEnable(){
        Refresh();
    }

    void Start()
    {
    }
    
    void Update()
    {
        
    }



}
