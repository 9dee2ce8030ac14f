/*
 * Builds and presents the playable map: GenLocation clears every cliff in NewCliff, places a
 * random first cliff through SpunUnspouned, then attaches neighbours at that cliff's
 * ConnectZoneList anchors while CliffsCount stays below three, and finally calls RecenterAllLoca,
 * SplitResources and RefillFuncArray in that order. The shared state between these calls is
 * LastSpounedID, CliffsCount, FirstInitedCliff and the SelectCliffForGen toggles. SetGammaColor
 * blends lighting, fog and camera backgrounds between hour keyframes and fades a weather look in
 * or out through OWER_FADE and OWERRIDEID. The rest moves the camera to the last event, queues
 * narrator clips, starts cutscenes and flips two per-building toggles.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public partial class USER_UI : MonoBehaviour
{
  
   /// <summary>
   /// Stores the point that ClickLastEventBtn later jumps to and shows both event buttons; the jump
   /// hides only EventButtonNew, so EventButton stays visible afterwards.
   /// </summary>
   public void SetLastEvent (Vector3 coord)
{
    LastEventCoord = coord;
    EventButton.SetActive(true);
    EventButtonNew.SetActive(true);
}

public void ClickLastEventBtn ()
{
    // Vector3.zero means no event has been stored, so an event exactly at the origin cannot be
    // jumped to.
    if (singletone.CurrentTerra != null && LastEventCoord != Vector3.zero)
    {
        // The x coordinate picks one of three bands: the central band (-600, 600), everything at
        // or below -600, and everything at or above 600.
        if (LastEventCoord.x > -600f && LastEventCoord.x < 600f)
        {
            // A direct pan is used unless the current terrain's ID is 10 or 11; for those two IDs
            // the camera goes through SetCameraCliff with first argument 1.
            if (singletone.CurrentTerra.ID != 10 && singletone.CurrentTerra.ID != 11)
            {
                H_camera.CurCamera.PaningX = LastEventCoord.x;
                H_camera.CurCamera.PaningZ = LastEventCoord.z;
            }
            else
            {
                singletone.SetCameraCliff(1, true, LastEventCoord.x, LastEventCoord.z);
            }
        }
        else if (LastEventCoord.x <= -600f)
        {
            // In the band at or below -600, a direct pan happens only when the current terrain ID
            // is 10; otherwise SetCameraCliff is called with first argument 3.
            if (singletone.CurrentTerra.ID == 10)
            {
                H_camera.CurCamera.PaningX = LastEventCoord.x;
                H_camera.CurCamera.PaningZ = LastEventCoord.z;
            }
            else
            {
                singletone.SetCameraCliff(3, true, LastEventCoord.x, LastEventCoord.z);
            }
        }
        else if (LastEventCoord.x >= 600f)
        {
            // In the band at or above 600, a direct pan happens only when the current terrain ID
            // is 11; otherwise SetCameraCliff is called with first argument 4.
            if (singletone.CurrentTerra.ID == 11)
            {
                H_camera.CurCamera.PaningX = LastEventCoord.x;
                H_camera.CurCamera.PaningZ = LastEventCoord.z;
            }
            else
            {
                singletone.SetCameraCliff(4, true, LastEventCoord.x, LastEventCoord.z);
            }
        }
        EventButtonNew.SetActive(false);
    }
}

/// <summary>
/// SpeecHwomanQueue holds clip indices, and -1 marks a free slot; this method plays a clip itself
/// only when the whole queue is empty, and otherwise just stores the ID.
/// </summary>
public void CallWomanSpeech (int ID)
{
    if (H.singletone.Settings_Narrat.isOn)
    {
        int index = -1;
        // index becomes the first occupied slot, or stays -1 when every slot is free.
        for (int i = 0; i < SpeecHwomanQueue.Length; i++)
        {
            if (SpeecHwomanQueue[i] != -1)
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            // With an empty queue slot 0 is taken, the clip plays at once, and QueuedSpeech is set
            // to the clip length plus half a second.
            for (int j = 0; j < SpeecHwomanQueue.Length; j++)
            {
                if (SpeecHwomanQueue[j] == -1)
                {
                    SpeecHwomanQueue[j] = ID;
                    
					H_Sound_Music.PlayClipAt(SpeechWoman[ID], false, Vector3.zero, 1f, 3f, 25f);

                    QueuedSpeech = SpeechWoman[ID].length + 0.5f;
                    return;
                }
            }
            return;
        }
        // The search for a free slot starts at the first occupied slot, so any free slots before
        // it are not reused. Example: queue [3,-1,-1] with ID 7 becomes [3,7,-1]; when no free
        // slot is found the ID is dropped.
        for (int k = index; k < SpeecHwomanQueue.Length; k++)
        {
            // ID 5 may take over a slot that already holds 5, so that clip is stored in place
            // instead of being queued twice.
            if (SpeecHwomanQueue[k] == -1 || (SpeecHwomanQueue[k] == 5 && ID == 5))
            {
                SpeecHwomanQueue[k] = ID;
                return;
            }
        }
    }
}

/// <summary>
/// IDs 0, 2 and 5 switch off emission on every WaetherFX entry and the audio on entry 1. IDs 1, 3,
/// 7 and 8 only switch their own subset on and clear nothing first. Any other ID changes nothing.
/// </summary>
public void SET_OWERRIDE_FX (int owerrideID)
{
    switch (owerrideID)
    {
        case 0:
        case 2:
        case 5:
        {
            for (int i = 0; i < WaetherFX.Length; i++)
            {
                WaetherFX[i].enableEmission = false;
                if (i == 1)
                {
                    WaetherFX[1].GetComponent<AudioSource>().enabled = false;
                }
            }
            break;
        }
    }
    if (owerrideID == 1)
    {
        WaetherFX[0].enableEmission = true;
        WaetherFX[1].enableEmission = true;
        WaetherFX[1].GetComponent<AudioSource>().enabled = true;
    }
    if (owerrideID == 3)
    {
        WaetherFX[2].enableEmission = true;
        WaetherFX[3].enableEmission = true;
    }
    // ID 7 needs at least eight entries and ID 8 at least ten.
    if (owerrideID == 7)
    {
        WaetherFX[4].enableEmission = true;
        WaetherFX[5].enableEmission = true;
        WaetherFX[6].enableEmission = true;
        WaetherFX[7].enableEmission = true;
    }
    if (owerrideID == 8)
    {
        WaetherFX[2].enableEmission = true;
        WaetherFX[6].enableEmission = true;
        WaetherFX[8].enableEmission = true;
        WaetherFX[9].enableEmission = true;
    }
}

/// <summary>
/// _Hour is the 0..1 blend factor between the keyframes at lightID and lightID + 1 of each Gamma
/// array, so lightID + 1 must be a valid index in all of them.
/// </summary>
public void SetGammaColor (float _Hour)
{
    // When the camera's minimum pan limit lies below -600, a fixed dark setting is applied and the
    // weather fade below is skipped entirely.
    if (H_camera.CurCamera.Pan_Limit_X_min_max.x < -600f)
    {
        SunLight.color = this.GammaLight[0] + Color.white * 0.1F;
        CINEMATIC.backgroundColor = ISOMETRIC.backgroundColor = TURIST.backgroundColor = (RenderSettings.fogColor = NORMAL.backgroundColor = Color.black);
        RenderSettings.ambientLight = this.GammaShadow[2];
        RenderSettings.reflectionIntensity = MegapRefl.intensity = this.GammaReflectIntens[0];
    }
    else
    {
        SunLight.color = Color.Lerp(this.GammaLight[this.lightID], this.GammaLight[this.lightID + 1], _Hour);
        CINEMATIC.backgroundColor = (TURIST.backgroundColor = (NORMAL.backgroundColor = (ISOMETRIC.backgroundColor = (RenderSettings.fogColor = Color.Lerp(this.GammaFog[this.lightID], this.GammaFog[this.lightID + 1], _Hour)))));
        RenderSettings.ambientLight = Color.Lerp(this.GammaShadow[this.lightID], this.GammaShadow[this.lightID + 1], _Hour);
        RenderSettings.reflectionIntensity = (MegapRefl.intensity = Mathf.Lerp(this.GammaReflectIntens[this.lightID], this.GammaReflectIntens[this.lightID + 1], _Hour));
        // Star alpha falls as reflection rises, for example reflection 0.2 gives alpha 0.815.
        Stars.SetColor("_TintColor", new Color(1f, 1f, 1f, 1f - RenderSettings.reflectionIntensity + 0.015f));
        this.OfficeLight.SetColor("_EmissionColor", Color.Lerp(this.GammaOfficeEmmision[this.lightID], this.GammaOfficeEmmision[this.lightID + 1], _Hour));
        this.CloudsLight.SetColor("_EmissionColor", Color.Lerp(this.GammaCloudsEmmision[this.lightID], this.GammaCloudsEmmision[this.lightID + 1], _Hour));
        // The water specular colour follows the clouds emission gradient, not a gradient of its
        // own.
        this.WaterMegapolis.SetColor("_SpecColor", Color.Lerp(this.GammaCloudsEmmision[this.lightID], this.GammaCloudsEmmision[this.lightID + 1], _Hour));
        // OWER_FADE rises toward 1 at 0.15 per second while an override is targeted, so a fade
        // from 0 takes about 6.7 seconds; it is advanced only on calls that reach this branch.
        if (this.TARGET_OWERRIDE >= 1)
        {
            if (this.OWER_FADE != 1f)
            {
                this.OWER_FADE += 0.15f * Time.deltaTime;
                if (this.OWER_FADE >= 1f)
                {
                    this.OWER_FADE = 1f;
                }
            }
        }
        else if (this.TARGET_OWERRIDE == 0 && this.OWER_FADE != 0f)
        {
            this.OWER_FADE -= 0.15f * Time.deltaTime;
            if (this.OWER_FADE <= 0f)
            {
                this.OWER_FADE = 0f;
                this.OWERRIDEID = this.TARGET_OWERRIDE;
            }
        }
        // Overrides 1 and 8 darken toward grey by up to half. At full fade a fog channel of 0.6
        // becomes 0.6*0.5 + 0.5*0.2 = 0.4.
        if (this.OWERRIDEID == 1 || this.OWERRIDEID == 8)
        {
            Color was = this.ISOMETRIC.backgroundColor;
            this.ISOMETRIC.backgroundColor = (RenderSettings.fogColor = was * (1f - this.OWER_FADE * 0.5f) + Color.grey * 0.4f * this.OWER_FADE * 0.5f);
            // These chained assignments copy the blended colour to every camera background and to
            // the fog.
            this.TURIST.backgroundColor = (this.NORMAL.backgroundColor = (this.ISOMETRIC.backgroundColor = (RenderSettings.fogColor = this.ISOMETRIC.backgroundColor)));
            this.CINEMATIC.backgroundColor = (this.NORMAL.backgroundColor = (this.ISOMETRIC.backgroundColor = (RenderSettings.fogColor = this.ISOMETRIC.backgroundColor)));
            was = this.SunLight.color;
            this.SunLight.color = was * (1f - this.OWER_FADE * 0.5f) + Color.gray * 0.4f * this.OWER_FADE * 0.5f;
            was = RenderSettings.ambientLight;
            RenderSettings.ambientLight = was * (1f - this.OWER_FADE * 0.5f) + Color.gray * 0.2f * this.OWER_FADE * 0.5f;
            // Material.color reads the main _Color property, so the clouds emission and water
            // specular below are built from that value, not from the emission set earlier in this
            // call.
            was = this.CloudsLight.color;
            this.CloudsLight.SetColor("_EmissionColor", was * (1f - this.OWER_FADE * 0.5f) + Color.gray * 0.4f * this.OWER_FADE * 0.5f);
            this.WaterMegapolis.SetColor("_SpecColor", was * (1f - this.OWER_FADE * 0.5f) + Color.gray * 0.4f * this.OWER_FADE * 0.5f);
        }
        // Overrides 2 and 5 fade the clouds' alpha from 0.34 to 0, for example fade 0.5 gives
        // 0.17.
        if (this.OWERRIDEID == 2 || this.OWERRIDEID == 5)
        {
            Color clouds = this.CloudsLight.color;
            clouds.a = 0.34f - this.OWER_FADE * 0.34f;
            this.CloudsLight.SetColor("_Color", clouds);
        }
        // Override 4 blends 30% toward grey and also raises fog density.
        if (this.OWERRIDEID == 4)
        {
            Color was = this.ISOMETRIC.backgroundColor;
            this.ISOMETRIC.backgroundColor = (RenderSettings.fogColor = was * (1f - this.OWER_FADE * 0.3f) + Color.grey * this.OWER_FADE * 0.3f);
            this.TURIST.backgroundColor = (this.NORMAL.backgroundColor = (this.ISOMETRIC.backgroundColor = (RenderSettings.fogColor = this.ISOMETRIC.backgroundColor)));
            this.CINEMATIC.backgroundColor = (this.NORMAL.backgroundColor = (this.ISOMETRIC.backgroundColor = (RenderSettings.fogColor = this.ISOMETRIC.backgroundColor)));
            was = this.SunLight.color;
            this.SunLight.color = was * (1f - this.OWER_FADE * 0.3f) + Color.gray * this.OWER_FADE * 0.3f;
            was = RenderSettings.ambientLight;
            RenderSettings.ambientLight = was * (1f - this.OWER_FADE * 0.3f) + Color.gray * 0.3f * this.OWER_FADE * 0.3f;
            if (H_camera.CurCamera.Pan_Limit_X_min_max.x > -600f)
            {
                // At full fade the fog density is 0.0019 + 0.0019*3.8 ≈ 0.0091 in normal view and
                // 0.0005 * 2 = 0.001 in isometric view.
                float fogBase = 0.0019f;
                if (this.IsometricON.activeSelf)
                {
                    fogBase = 0.0005f;
                }
                if (this.IsometricON.activeSelf)
                {
                    RenderSettings.fogDensity = fogBase + this.OWER_FADE * fogBase * 1f;
                }
                else
                {
                    RenderSettings.fogDensity = fogBase + this.OWER_FADE * fogBase * 3.8f;
                }
            }
            else
            {
                RenderSettings.fogDensity = 1E-05f;
            }
        }
        // Flare brightness follows reflection intensity clamped to 0..1, and StartColorSun must
        // have at least as many entries as SunFlares.
        float flareFade = Mathf.Clamp01(RenderSettings.reflectionIntensity);
        for (int i = 0; i < this.SunFlares.Length; i++)
        {
            this.SunFlares[i].color = this.StartColorSun[i] * flareFade;
        }
    }
    // Intensity goes back to 0.9 on each call, so a custom intensity applies only while
    // OwerrideLight stays on.
    if (this.SunLight.intensity != 0.9f)
    {
        this.SunLight.intensity = 0.9f;
    }
    // Runs after all of the blending, so the manual light settings replace everything computed
    // above. LightCustom needs twelve entries: 0 and 1 give rotation (1 is pitch, 0 is yaw), 2–4
    // sun RGB, 5 intensity and flare scale, 6–8 ambient RGB, 9–11 fog and background RGB.
    if (OwerrideLight.isOn)
    {
        RenderSettings.reflectionIntensity = (MegapRefl.intensity = 0.5f);
        SunFlares[0].transform.parent.rotation = (this.SunLight.transform.rotation = Quaternion.Euler(this.LightCustom[1].value, this.LightCustom[0].value, 0f));
        for (int j = 0; j < this.SunFlares.Length; j++)
        {
            this.SunFlares[j].color = this.StartColorSun[j] * 0.3f * this.LightCustom[5].value;
        }
        this.SunLight.color = new Color(this.LightCustom[2].value, this.LightCustom[3].value, this.LightCustom[4].value);
        this.SunLight.intensity = this.LightCustom[5].value;
        RenderSettings.ambientLight = new Color(this.LightCustom[6].value, this.LightCustom[7].value, this.LightCustom[8].value);
        ISOMETRIC.backgroundColor = TURIST.backgroundColor = CINEMATIC.backgroundColor = (RenderSettings.fogColor = NORMAL.backgroundColor = new Color(this.LightCustom[9].value, this.LightCustom[10].value, this.LightCustom[11].value));
        this.OfficeLight.SetColor("_EmissionColor", this.GammaOfficeEmmision[1]);
        this.CloudsLight.SetColor("_EmissionColor", this.GammaCloudsEmmision[1]);
        this.WaterMegapolis.SetColor("_SpecColor", this.GammaCloudsEmmision[1]);
    }
    // FirstEyeCamera is read whenever SecondEyeCamera exists, so both eye cameras are expected to
    // be set together.
    if (H_camera.CurCamera.SecondEyeCamera != null)
    {
        H_camera.CurCamera.SecondEyeCamera.GetComponent<Camera>().backgroundColor = TURIST.backgroundColor;
        H_camera.CurCamera.FirstEyeCamera.GetComponent<Camera>().backgroundColor = TURIST.backgroundColor;
    }
}



/// <summary>
/// With cutscenes enabled this switches to the cinematic camera for cutscene ID. With cutscenes
/// disabled it only pauses the game when the pause-on-task setting is on and the game is not
/// already paused.
/// </summary>
public void RunCinematic (int ID)
{
    if (H.singletone.Settings_Cutscenes.isOn)
    {
        CancelBuild();
        VisibleNewBldBtn(false);
        H.SetSlowMo(1f);
        H.SystemSlowMo = 1f;
        Time.timeScale = 1f;
        // The speed and build resets are done again inside the callback, so they hold at the
        // moment the camera switches whenever BlackScreen invokes it.
        H.singletone.BlackScreen(delegate
        {
            H.SetSlowMo(1f);
            H.SystemSlowMo = 1f;
            Time.timeScale = 1f;
            USER_UI.SpeedUp = false;
            this.SpeedUpStatus.text = H_Localization.GetTextLang("Normal", "Normal");
            this.SpeedON.SetActive(false);
            this.PauseON.SetActive(false);
            H.Pause = false;
            this.CINEMATIC.cullingMask = this.CamDefault;
            Cinema.ID = ID;
            H_camera.ChangeCamera("H_Camera_Cinematic");
            H.Hide_Cursor();
            singletone.transform.GetChild(0).gameObject.SetActive(false);
            this.CinamaticUI.SetActive(true);
            this.EnablerCinemLink.enabled = true;
            CancelBuild();
            VisibleNewBldBtn(false);
        }, false);
    }
    else if (H.singletone.Settings_PauseOnTask.isOn && !this.PauseON.activeSelf)
    {
        this.ToggleIngamePause();
    }
}

/// <summary>
/// Activates one random inactive cliff allowed by the SelectCliffForGen toggles. Each Require flag
/// demands a non-empty anchor list on that side, and ConectToCrd is the point the chosen anchor is
/// moved onto. LastSpounedID keeps the last drawn index even when all 100 attempts fail.
/// </summary>
private void SpunUnspouned (bool canBeTwice, bool RequireWconnect, bool RequireSconnect, bool RequireAconnect, bool RequireDconnect, bool AutoConect, Vector3 ConectToCrd)
{
    // Toggle 8 counts as two selections, in line with cliff 8 adding two to CliffsCount.
    int selectedCount = 0;
    for (int i = 0; i < this.SelectCliffForGen.Length; i++)
    {
        if (this.SelectCliffForGen[i].isOn)
        {
            selectedCount++;
            if (i == 8)
            {
                selectedCount++;
            }
        }
    }
    // With toggle 8 plus two others selected (count 4), one more toggle is switched on.
    if (this.SelectCliffForGen[8].isOn && selectedCount == 4)
    {
        for (int j = 0; j < this.SelectCliffForGen.Length; j++)
        {
            if (!this.SelectCliffForGen[j].isOn)
            {
                this.SelectCliffForGen[j].isOn = true;
                break;
            }
        }
    }
    // Toggles are switched on until at least three count as selected, and these UI toggles keep
    // their new state. Example: only toggle 2 on gives count 1, so toggles 0 and 1 are switched
    // on.
    for (int k = 0; k < 3 - selectedCount; k++)
    {
        for (int l = 0; l < this.SelectCliffForGen.Length; l++)
        {
            if (!this.SelectCliffForGen[l].isOn)
            {
                this.SelectCliffForGen[l].isOn = true;
                break;
            }
        }
    }
    for (int m = 0; m < 100; m++)
    {
        this.LastSpounedID = UnityEngine.Random.Range(0, this.NewCliff.Length);
        // Several cliff indices share one toggle: 9–12 use toggle 8, 13 uses 9, 14 uses 10 and 15
        // uses 11. Example: cliff 11 is allowed when toggle 8 is on.
        int toggleID = this.LastSpounedID;
        if (toggleID >= 9 && toggleID <= 12)
        {
            toggleID = 8;
        }
        if (toggleID == 13)
        {
            toggleID = 9;
        }
        if (toggleID == 14)
        {
            toggleID = 10;
        }
        if (toggleID == 15)
        {
            toggleID = 11;
        }
        // A candidate must be enabled, carry a ConnectZoneList, not be cliff 9 and not already be
        // active. Cliff 8 is accepted only when canBeTwice is true.
        if (this.SelectCliffForGen[toggleID].isOn && this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>() != null && this.LastSpounedID != 9 && !this.NewCliff[this.LastSpounedID].activeSelf && (canBeTwice || (!canBeTwice && this.LastSpounedID != 8)))
        {
            bool canConnect = true;
            if (RequireWconnect)
            {
                if (this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Wlist == null || this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Wlist.Length == 0)
                {
                    canConnect = false;
                }
            }
            if (RequireAconnect)
            {
                if (this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Alist == null || this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Alist.Length == 0)
                {
                    canConnect = false;
                }
            }
            if (RequireSconnect)
            {
                if (this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Slist == null || this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Slist.Length == 0)
                {
                    canConnect = false;
                }
            }
            if (RequireDconnect)
            {
                if (this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Dlist == null || this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>().Dlist.Length == 0)
                {
                    canConnect = false;
                }
            }
            // A candidate without the required anchors costs one of the 100 tries, and another
            // random cliff is drawn.
            if (!canConnect)
            {
                continue;
            }
            // This is the default spot used when no Require flag is set; it is the same position
            // GenMenuBG gives cliff 3.
            this.NewCliff[this.LastSpounedID].transform.position = new Vector3(3f, -0.5f, -0.9f);
            this.NewCliff[this.LastSpounedID].SetActive(true);
            this.CliffsCount++;
            // Cliff 8 adds two to CliffsCount, which stops GenLocation's neighbour placement
            // sooner.
            if (this.LastSpounedID == 8)
            {
                this.CliffsCount++;
            }
            // Places the cliff so that a random anchor lands on ConectToCrd in x and z: position =
            // target - (anchor - root). Example: an anchor 40 units west of the root and a target
            // x of -200 give a root x of -160. If several flags were set, the last block to run
            // would win.
            if (RequireWconnect)
            {
                ConnectZoneList zones = this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>();
                Vector3 offset = zones.Wlist[UnityEngine.Random.Range(0, zones.Wlist.Length)].position - this.NewCliff[this.LastSpounedID].transform.transform.position;
                Vector3 position = ConectToCrd - offset;
                position.y = -0.5f;
                this.NewCliff[this.LastSpounedID].transform.position = position;
            }
            if (RequireSconnect)
            {
                ConnectZoneList zones = this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>();
                Vector3 offset = zones.Slist[UnityEngine.Random.Range(0, zones.Slist.Length)].position - this.NewCliff[this.LastSpounedID].transform.transform.position;
                Vector3 position = ConectToCrd - offset;
                position.y = -0.5f;
                this.NewCliff[this.LastSpounedID].transform.position = position;
            }
            if (RequireDconnect)
            {
                ConnectZoneList zones = this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>();
                Vector3 offset = zones.Dlist[UnityEngine.Random.Range(0, zones.Dlist.Length)].position - this.NewCliff[this.LastSpounedID].transform.transform.position;
                Vector3 position = ConectToCrd - offset;
                position.y = -0.5f;
                this.NewCliff[this.LastSpounedID].transform.position = position;
            }
            if (RequireAconnect)
            {
                ConnectZoneList zones = this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>();
                Vector3 offset = zones.Alist[UnityEngine.Random.Range(0, zones.Alist.Length)].position - this.NewCliff[this.LastSpounedID].transform.transform.position;
                Vector3 position = ConectToCrd - offset;
                position.y = -0.5f;
                this.NewCliff[this.LastSpounedID].transform.position = position;
            }
            break;
        }
    }
}

/// <summary>
/// Clears and redistributes the six resource values over active cliffs, excluding 10–12. Each
/// resource starts with a budget of 1.9 that shrinks when cliffs 0, 4, 8 or 9 are present.
/// </summary>
public void SplitResources ()
{
    float totalCut = 0f;
    for (int i = 0; i < this.NewCliff.Length; i++)
    {
        if (this.NewCliff[i].activeSelf && i != 10 && i != 11 && i != 12)
        {
            // Each active cliff among 0, 4, 8 and 9 adds 0.07 to totalCut.
            switch (i)
            {
                case 0:
                case 4:
                case 8:
                {
                    totalCut += 0.07f;
                    break;
                }
            }
            if (i == 9)
            {
                totalCut += 0.07f;
            }
            this.AllTERRA[i].StartSunny = (this.AllTERRA[i].Sunny = 0f);
            this.AllTERRA[i].StartWindPower = (this.AllTERRA[i].WindPower = 0f);
            this.AllTERRA[i].StartWater = (this.AllTERRA[i].Water = 0f);
            this.AllTERRA[i].StartGround = (this.AllTERRA[i].Ground = 0f);
            this.AllTERRA[i].Metal = 0f;
            this.AllTERRA[i].Uran = 0f;
        }
    }
    // Metal loses 0.3 of totalCut and the other resources lose 0.6. Example: cliffs 0 and 4 give
    // totalCut 0.14, so metal is 1.858 and the others 1.816.
    float metalLeft = 1.9f - totalCut * 0.3f;
    float uranLeft = 1.9f - totalCut * 0.6f;
    float groundLeft = 1.9f - totalCut * 0.6f;
    float waterLeft = 1.9f - totalCut * 0.6f;
    float sunnyLeft = 1.9f - totalCut * 0.6f;
    float windLeft = 1.9f - totalCut * 0.6f;
    // In each round, every resource picks a random cliff and gives it a portion only if that cliff
    // holds none yet. The portion is 1 while the budget is above 1, a random 0.4–0.55 while it is
    // above 0.6, and otherwise the whole remainder. Example: 1.816 → 1 → share 0.5 → remaining
    // 0.316 goes to a third cliff.
    for (int j = 0; j < 3000; j++)
    {
        float share = UnityEngine.Random.Range(0.4f, 0.55f);
        int cliff = UnityEngine.Random.Range(0, this.NewCliff.Length);
        // Start values are set together with the current values for the four renewable resources;
        // Metal and Uran have no Start copy.
        if (cliff != 10 && cliff != 11 && cliff != 12 && this.NewCliff[cliff].activeSelf && this.AllTERRA[cliff].StartSunny == 0f && sunnyLeft > 0f)
        {
            if (sunnyLeft > 1f)
            {
                this.AllTERRA[cliff].StartSunny = (this.AllTERRA[cliff].Sunny = 1f);
                sunnyLeft -= 1f;
            }
            else if (sunnyLeft > 0.6f)
            {
                this.AllTERRA[cliff].StartSunny = (this.AllTERRA[cliff].Sunny = share);
                sunnyLeft -= share;
            }
            else
            {
                this.AllTERRA[cliff].StartSunny = (this.AllTERRA[cliff].Sunny = sunnyLeft);
                sunnyLeft = 0f;
            }
        }
        cliff = UnityEngine.Random.Range(0, this.NewCliff.Length);
        share = UnityEngine.Random.Range(0.4f, 0.55f);
        if (cliff != 10 && cliff != 11 && cliff != 12 && this.NewCliff[cliff].activeSelf && this.AllTERRA[cliff].StartWindPower == 0f && windLeft > 0f)
        {
            if (windLeft > 1f)
            {
                this.AllTERRA[cliff].StartWindPower = (this.AllTERRA[cliff].WindPower = 1f);
                windLeft -= 1f;
            }
            else if (windLeft > 0.6f)
            {
                this.AllTERRA[cliff].StartWindPower = (this.AllTERRA[cliff].WindPower = share);
                windLeft -= share;
            }
            else
            {
                this.AllTERRA[cliff].StartWindPower = (this.AllTERRA[cliff].WindPower = windLeft);
                windLeft = 0f;
            }
        }
        cliff = UnityEngine.Random.Range(0, this.NewCliff.Length);
        share = UnityEngine.Random.Range(0.4f, 0.55f);
        if (cliff != 10 && cliff != 11 && cliff != 12 && this.NewCliff[cliff].activeSelf && this.AllTERRA[cliff].StartWater == 0f && waterLeft > 0f)
        {
            if (waterLeft > 1f)
            {
                this.AllTERRA[cliff].StartWater = (this.AllTERRA[cliff].Water = 1f);
                waterLeft -= 1f;
            }
            else if (waterLeft > 0.6f)
            {
                this.AllTERRA[cliff].StartWater = (this.AllTERRA[cliff].Water = share);
                waterLeft -= share;
            }
            else
            {
                this.AllTERRA[cliff].StartWater = (this.AllTERRA[cliff].Water = waterLeft);
                waterLeft = 0f;
            }
        }
        cliff = UnityEngine.Random.Range(0, this.NewCliff.Length);
        share = UnityEngine.Random.Range(0.4f, 0.55f);
        if (cliff != 10 && cliff != 11 && cliff != 12 && this.NewCliff[cliff].activeSelf && this.AllTERRA[cliff].StartGround == 0f && groundLeft > 0f)
        {
            if (groundLeft > 1f)
            {
                this.AllTERRA[cliff].StartGround = (this.AllTERRA[cliff].Ground = 1f);
                groundLeft -= 1f;
            }
            else if (groundLeft > 0.6f)
            {
                this.AllTERRA[cliff].StartGround = (this.AllTERRA[cliff].Ground = share);
                groundLeft -= share;
            }
            else
            {
                this.AllTERRA[cliff].StartGround = (this.AllTERRA[cliff].Ground = groundLeft);
                groundLeft = 0f;
            }
        }
        cliff = UnityEngine.Random.Range(0, this.NewCliff.Length);
        share = UnityEngine.Random.Range(0.4f, 0.55f);
        if (cliff != 10 && cliff != 11 && cliff != 12 && this.NewCliff[cliff].activeSelf && this.AllTERRA[cliff].Metal == 0f && metalLeft > 0f)
        {
            if (metalLeft > 1f)
            {
                this.AllTERRA[cliff].Metal = 1f;
                metalLeft -= 1f;
            }
            else if (metalLeft > 0.6f)
            {
                this.AllTERRA[cliff].Metal = share;
                metalLeft -= share;
            }
            else
            {
                this.AllTERRA[cliff].Metal = metalLeft;
                metalLeft = 0f;
            }
        }
        cliff = UnityEngine.Random.Range(0, this.NewCliff.Length);
        share = UnityEngine.Random.Range(0.4f, 0.55f);
        if (cliff != 10 && cliff != 11 && cliff != 12 && this.NewCliff[cliff].activeSelf && this.AllTERRA[cliff].Uran == 0f && uranLeft > 0f)
        {
            if (uranLeft > 1f)
            {
                this.AllTERRA[cliff].Uran = 1f;
                uranLeft -= 1f;
            }
            else if (uranLeft > 0.6f)
            {
                this.AllTERRA[cliff].Uran = share;
                uranLeft -= share;
            }
            else
            {
                this.AllTERRA[cliff].Uran = uranLeft;
                uranLeft = 0f;
            }
        }
        // Ends early once every budget reaches zero. Otherwise, after 3000 rounds any budget left
        // over, such as when there are too few eligible cliffs, is never handed out.
        if (metalLeft + uranLeft + groundLeft + waterLeft + sunnyLeft + windLeft <= 0f)
        {
            return;
        }
    }
}

/// <summary>
/// Shifts cliffs other than 9–12 so that their average position sits near the origin. The y offset
/// is zeroed, so heights stay the same.
/// </summary>
public void RecenterAllLoca ()
{
    Vector3 center = Vector3.zero;
    int count = 0;
    for (int i = 0; i < this.NewCliff.Length; i++)
    {
        if (this.NewCliff[i].activeSelf && i != 9 && i != 10 && i != 11 && i != 12)
        {
            center += this.NewCliff[i].transform.position;
            count++;
        }
    }
    // With no eligible active cliff the centre stays zero and nothing moves.
    if (count != 0)
    {
        center /= count;
    }
    // The centre is rounded to an integer and then to a multiple of 5 by integer division, which
    // truncates toward zero. Example: 23.6 becomes 24 and then 20; -23.6 becomes -24 and then -20.
    center.x = (float)(Mathf.RoundToInt(center.x) / 5 * 5);
    center.z = (float)(Mathf.RoundToInt(center.z) / 5 * 5);
    center.y = 0f;
    for (int j = 0; j < this.NewCliff.Length; j++)
    {
        if (this.NewCliff[j].activeSelf && j != 9 && j != 10 && j != 11 && j != 12)
        {
            this.NewCliff[j].transform.position -= center;
        }
    }
}

/// <summary>
/// FirstInitedCliff must already be set by GenLocation. The pan is skipped while the cinematic
/// camera is enabled or the camera reports InitialCamera.
/// </summary>
public void SetCamDefault ()
{
    CurrentTerra = null;
    if (!this.CINEMATIC.enabled && !H_camera.CurCamera.InitialCamera)
    {
        H_camera.CurCamera.PaningX = singletone.AllTERRA[this.FirstInitedCliff].transform.position.x;
        H_camera.CurCamera.PaningZ = singletone.AllTERRA[this.FirstInitedCliff].transform.position.z;
    }
}

/// <summary>
/// Cliffs are attached only to anchors of the first cliff, each neighbour placed 170 units out from
/// the chosen anchor.
/// </summary>
public void GenLocation ()
{
    this.CurrentTerra = null;
    this.LastSpounedID = -1;
    for (int i = 0; i < this.NewCliff.Length; i++)
    {
        this.NewCliff[i].SetActive(false);
    }
    this.CliffsCount = 0;
    // The first cliff has no constraints and is placed at the default spot. canBeTwice is false
    // here, so cliff 8 is never first.
    this.SpunUnspouned(false, false, false, false, false, false, Vector3.zero);
    this.FirstInitedCliff = this.LastSpounedID;
    ConnectZoneList zones = this.NewCliff[this.LastSpounedID].GetComponent<ConnectZoneList>();
    bool triedA = false;
    // The first pass tries each of the A and D sides with a 50% chance. An A anchor shifted -170
    // in z needs a new cliff with a D anchor.
    if (zones.Alist.Length != 0 && this.CliffsCount < 3 && UnityEngine.Random.value > 0.5f)
    {
        this.NextConnectHere = zones.Alist[UnityEngine.Random.Range(0, zones.Alist.Length)].position + new Vector3(0f, 0f, -170f);
        // canBeTwice is CliffsCount <= 1, so cliff 8 can join only while a single cliff exists,
        // and it then fills the count of three.
        this.SpunUnspouned(this.CliffsCount <= 1, false, false, false, true, true, this.NextConnectHere);
        triedA = true;
    }
    bool triedD = false;
    if (zones.Dlist.Length != 0 && this.CliffsCount < 3 && UnityEngine.Random.value > 0.5f)
    {
        // A D anchor shifted +170 in z needs a cliff with an A anchor.
        this.NextConnectHere = zones.Dlist[UnityEngine.Random.Range(0, zones.Dlist.Length)].position + new Vector3(0f, 0f, 170f);
        this.SpunUnspouned(this.CliffsCount <= 1, false, false, true, false, true, this.NextConnectHere);
        triedD = true;
    }
    if (zones.Wlist.Length != 0 && this.CliffsCount < 3)
    {
        // A W anchor shifted -170 in x needs a cliff with an S anchor.
        this.NextConnectHere = zones.Wlist[UnityEngine.Random.Range(0, zones.Wlist.Length)].position + new Vector3(-170f, 0f, 0f);
        this.SpunUnspouned(this.CliffsCount <= 1, false, true, false, false, true, this.NextConnectHere);
    }
    if (zones.Slist.Length != 0 && this.CliffsCount < 3)
    {
        // An S anchor shifted +170 in x needs a cliff with a W anchor.
        this.NextConnectHere = zones.Slist[UnityEngine.Random.Range(0, zones.Slist.Length)].position + new Vector3(170f, 0f, 0f);
        this.SpunUnspouned(this.CliffsCount <= 1, true, false, false, false, true, this.NextConnectHere);
    }
    // A and D sides skipped by the coin flip get a second chance here, after W and S.
    if (!triedA && zones.Alist.Length != 0 && this.CliffsCount < 3)
    {
        this.NextConnectHere = zones.Alist[UnityEngine.Random.Range(0, zones.Alist.Length)].position + new Vector3(0f, 0f, -170f);
        this.SpunUnspouned(this.CliffsCount <= 1, false, false, false, true, true, this.NextConnectHere);
    }
    if (!triedD && zones.Dlist.Length != 0 && this.CliffsCount < 3)
    {
        this.NextConnectHere = zones.Dlist[UnityEngine.Random.Range(0, zones.Dlist.Length)].position + new Vector3(0f, 0f, 170f);
        this.SpunUnspouned(this.CliffsCount <= 1, false, false, true, false, true, this.NextConnectHere);
    }
    // Recentring happens before resources are split; cliffs 10 and 11 are switched on only
    // afterwards, so they take no part in either step.
    this.RecenterAllLoca();
    this.SplitResources();
    this.NewCliff[10].SetActive(true);
    this.NewCliff[11].SetActive(true);
    this.NewCliff[12].SetActive(false);
    this.RefillFuncArray();
}

/// <summary>
/// Sets a fixed four-cliff backdrop at hard-coded positions, with no resources, no recentring and
/// no change to CliffsCount.
/// </summary>
public void GenMenuBG ()
{
    this.CurrentTerra = null;
    this.LastSpounedID = -1;
    for (int i = 0; i < this.NewCliff.Length; i++)
    {
        this.NewCliff[i].SetActive(false);
    }
    this.NewCliff[3].transform.position = new Vector3(3f, -0.5f, -0.9f);
    this.NewCliff[3].SetActive(true);
    this.NewCliff[5].transform.position = new Vector3(236f, -0.5f, -0.9f);
    this.NewCliff[5].SetActive(true);
    this.NewCliff[2].transform.position = new Vector3(-11f, -20.7f, -235.8f);
    this.NewCliff[2].SetActive(true);
    this.NewCliff[7].transform.position = new Vector3(-335.6f, 12.6f, -184.8f);
    this.NewCliff[7].SetActive(true);
}

/// <summary>
/// BuildHere.Seconds serves as a two-state flag: 0.1 or more is set to 0 and shows child 1, and
/// anything lower is set to 1 and hides it.
/// </summary>
public void DronesStationTOGL ()
{
    if (this.BuildHere != null)
    {
        if (this.BuildHere.Seconds >= 0.1f)
        {
            this.BuildHere.Seconds = 0f;
            this.Spec_DronesStationTOGL.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            this.BuildHere.Seconds = 1f;
            this.Spec_DronesStationTOGL.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Prior 0 becomes 1, pauses the building's AudioSource and shows child 1. Any other value becomes
/// 0, resumes the audio with Play and hides child 1.
/// </summary>
public void NotreDamTOGL ()
{
    if (this.BuildHere != null)
    {
        if (this.BuildHere.Prior == 0)
        {
            this.BuildHere.Prior = 1;
            this.BuildHere.GetComponent<AudioSource>().Pause();
            this.Spec_NorteDameTOGL.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            this.BuildHere.Prior = 0;
            this.BuildHere.GetComponent<AudioSource>().Play();
            this.Spec_NorteDameTOGL.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
}
