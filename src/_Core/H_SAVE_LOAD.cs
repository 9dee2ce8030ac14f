using UnityEngine;
using System.IO;

public class H_SAVE_LOAD : MonoBehaviour
{
    public static int SAVESLOT;

    // 8x8 grey baseline JPEG: the slot picture a renderer would take
    static byte[] BlankJpg = new byte[] {
        0xFF, 0xD8, 0xFF, 0xDB, 0x00, 0x43, 0x00, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01, 0x01,
        0x01, 0x01, 0x01, 0x01, 0x01, 0xFF, 0xC0, 0x00, 0x0B, 0x08, 0x00, 0x08, 0x00, 0x08, 0x01, 0x01, 0x11, 0x00, 0xFF, 0xC4, 0x00, 0x14,
        0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xC4, 0x00, 0x14,
        0x10, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xDA, 0x00, 0x08,
        0x01, 0x01, 0x00, 0x00, 0x3F, 0x00, 0x3F, 0xFF, 0xD9 };

    public static void SAVE(int slot)
    {
        USER_UI U = USER_UI.singletone;
        StreamWriter sav = new StreamWriter(Application.persistentDataPath + "/save13" + slot + ".save");
        //date
        sav.WriteLine(U.DayOfRule);
        sav.WriteLine(U.MonOfRule);
        sav.WriteLine(U.YerOfRule);
        sav.WriteLine(USER_UI.MinutesOfDay);
        //mode
        sav.WriteLine(USER_UI.Allow_AllBlds);
        sav.WriteLine(USER_UI.Allow_OrbitalOrder);
        sav.WriteLine(USER_UI.Allow_Disaster);
        sav.WriteLine(USER_UI.Allow_DisasterMaradeurs);
        sav.WriteLine(USER_UI.Allow_TOWER_DEFENCE_MODE);
        sav.WriteLine(USER_UI.Allow_UnlimMoney);
        sav.WriteLine(USER_UI.Allow_FreeBuild);
        sav.WriteLine(USER_UI.SIMULATION);
        sav.WriteLine(U.TOWERDEF_WAVE);
        sav.WriteLine(USER_UI.PointsOfAuthority);
        //research
        for (int i = 0; i < U.UnivDone.Length; i++) sav.WriteLine(U.UnivDone[i]);
        sav.WriteLine(U.UniverResearch);
        sav.WriteLine(TERRA.WaterADD);
        sav.WriteLine(TERRA.EnterADD);
        sav.WriteLine(TERRA.FishADD);
        sav.WriteLine(TERRA.SolarADD);
        sav.WriteLine(TERRA.WindADD);
        sav.WriteLine(TERRA.MetalADD);
        sav.WriteLine(TERRA.UranADD);
        //colonies
        for (int t = 0; t < U.AllTERRA.Length; t++)
        {
            TERRA T = U.AllTERRA[t];
            sav.WriteLine(U.NewCliff[t].activeSelf);
            sav.WriteLine(U.NewCliff[t].transform.position.x);
            sav.WriteLine(U.NewCliff[t].transform.position.y);
            sav.WriteLine(U.NewCliff[t].transform.position.z);
            sav.WriteLine(T.ICmoney);
            sav.WriteLine(T.PopulationCount);
            sav.WriteLine(T.PopulationCountVirt);
            sav.WriteLine(T.Credit);
            sav.WriteLine(T.CreditorTerra);
            sav.WriteLine(T.TaxValue);
            //the accumulator in use: without it TERRA.Update takes a new one from a storage
            sav.WriteLine(T.EnergyProduce_Accum);
            sav.WriteLine(T.EnergyProduce_Accum_usage);
            for (int i = 0; i < T.LActive.Length; i++)
            {
                sav.WriteLine(T.LActive[i]);
                sav.WriteLine(T.LSignDateY[i]);
                sav.WriteLine(T.LSignDateM[i]);
                sav.WriteLine(T.LSignDateD[i]);
            }
            SaveArr(sav, T.Portal_SellMore); SaveArr(sav, T.Portal_BuyLess); SaveArr(sav, T.Portal_OnceSell); SaveArr(sav, T.Portal_OnceBuy);
            SaveArr(sav, T.Bridge1_SellMore); SaveArr(sav, T.Bridge1_BuyLess); SaveArr(sav, T.Bridge1_OnceSell); SaveArr(sav, T.Bridge1_OnceBuy);
            SaveArr(sav, T.Bridge2_SellMore); SaveArr(sav, T.Bridge2_BuyLess); SaveArr(sav, T.Bridge2_OnceSell); SaveArr(sav, T.Bridge2_OnceBuy);
            SaveArr(sav, T.Space_SellMore); SaveArr(sav, T.Space_BuyLess); SaveArr(sav, T.Space_OnceSell); SaveArr(sav, T.Space_OnceBuy);
            SaveArr(sav, T.Ice_SellMore); SaveArr(sav, T.Ice_BuyLess); SaveArr(sav, T.Ice_OnceSell); SaveArr(sav, T.Ice_OnceBuy);
            //buildings: as ResetBldArrayPhase1 finds them, by the colony's tag
            BLD[] blds = Blds(T);
            sav.WriteLine(blds.Length);
            for (int b = 0; b < blds.Length; b++)
            {
                sav.WriteLine(blds[b].BuildID);
                sav.WriteLine(blds[b].transform.position.x);
                sav.WriteLine(blds[b].transform.position.y);
                sav.WriteLine(blds[b].transform.position.z);
                sav.WriteLine(blds[b].transform.rotation.eulerAngles.y);
                SaveArr(sav, blds[b].Tov);
            }
        }
        sav.Close();
        //a renderer would take a screenshot here
        File.WriteAllBytes(Application.persistentDataPath + "/save13" + slot + ".jpg", BlankJpg);
    }

    // the one caller (ShowSaveGames) passes a = false (the whole game, not only the world as a menu background) and b = true (put the game view up as a new game without cutscene does)
    public static void LOAD(bool a, bool b)
    {
        USER_UI U = USER_UI.singletone;
        StreamReader sav = new StreamReader(Application.persistentDataPath + "/save13" + SAVESLOT + ".save");
        //date
        U.DayOfRule = int.Parse(sav.ReadLine());
        U.MonOfRule = int.Parse(sav.ReadLine());
        U.YerOfRule = int.Parse(sav.ReadLine());
        USER_UI.MinutesOfDay = int.Parse(sav.ReadLine());
        //mode
        USER_UI.Allow_AllBlds = bool.Parse(sav.ReadLine());
        USER_UI.Allow_OrbitalOrder = bool.Parse(sav.ReadLine());
        USER_UI.Allow_Disaster = bool.Parse(sav.ReadLine());
        USER_UI.Allow_DisasterMaradeurs = bool.Parse(sav.ReadLine());
        USER_UI.Allow_TOWER_DEFENCE_MODE = bool.Parse(sav.ReadLine());
        USER_UI.Allow_UnlimMoney = bool.Parse(sav.ReadLine());
        USER_UI.Allow_FreeBuild = bool.Parse(sav.ReadLine());
        USER_UI.SIMULATION = bool.Parse(sav.ReadLine());
        U.TOWERDEF_WAVE = int.Parse(sav.ReadLine());
        USER_UI.PointsOfAuthority = int.Parse(sav.ReadLine());
        //research
        for (int i = 0; i < U.UnivDone.Length; i++) U.UnivDone[i] = bool.Parse(sav.ReadLine());
        U.UniverResearch = int.Parse(sav.ReadLine());
        TERRA.WaterADD = float.Parse(sav.ReadLine());
        TERRA.EnterADD = float.Parse(sav.ReadLine());
        TERRA.FishADD = float.Parse(sav.ReadLine());
        TERRA.SolarADD = float.Parse(sav.ReadLine());
        TERRA.WindADD = float.Parse(sav.ReadLine());
        TERRA.MetalADD = float.Parse(sav.ReadLine());
        TERRA.UranADD = float.Parse(sav.ReadLine());
        U.Mode_Selected = true;
        USER_UI.AutoSaveTimer = 0;
        //colonies
        for (int t = 0; t < U.AllTERRA.Length; t++)
        {
            TERRA T = U.AllTERRA[t];
            bool cliffActive = bool.Parse(sav.ReadLine());
            U.NewCliff[t].transform.position = new Vector3(float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()));
            U.NewCliff[t].SetActive(cliffActive);
            T.ICmoney = int.Parse(sav.ReadLine());
            T.PopulationCount = int.Parse(sav.ReadLine());
            T.PopulationCountVirt = int.Parse(sav.ReadLine());
            T.Credit = int.Parse(sav.ReadLine());
            T.CreditorTerra = int.Parse(sav.ReadLine());
            T.TaxValue = int.Parse(sav.ReadLine());
            T.EnergyProduce_Accum = float.Parse(sav.ReadLine());
            T.EnergyProduce_Accum_usage = float.Parse(sav.ReadLine());
            for (int i = 0; i < T.LActive.Length; i++)
            {
                T.LActive[i] = bool.Parse(sav.ReadLine());
                T.LSignDateY[i] = int.Parse(sav.ReadLine());
                T.LSignDateM[i] = int.Parse(sav.ReadLine());
                T.LSignDateD[i] = int.Parse(sav.ReadLine());
            }
            LoadArr(sav, T.Portal_SellMore); LoadArr(sav, T.Portal_BuyLess); LoadArr(sav, T.Portal_OnceSell); LoadArr(sav, T.Portal_OnceBuy);
            LoadArr(sav, T.Bridge1_SellMore); LoadArr(sav, T.Bridge1_BuyLess); LoadArr(sav, T.Bridge1_OnceSell); LoadArr(sav, T.Bridge1_OnceBuy);
            LoadArr(sav, T.Bridge2_SellMore); LoadArr(sav, T.Bridge2_BuyLess); LoadArr(sav, T.Bridge2_OnceSell); LoadArr(sav, T.Bridge2_OnceBuy);
            LoadArr(sav, T.Space_SellMore); LoadArr(sav, T.Space_BuyLess); LoadArr(sav, T.Space_OnceSell); LoadArr(sav, T.Space_OnceBuy);
            LoadArr(sav, T.Ice_SellMore); LoadArr(sav, T.Ice_BuyLess); LoadArr(sav, T.Ice_OnceSell); LoadArr(sav, T.Ice_OnceBuy);
            //buildings: the old ones go, the saved ones are placed as USER_UI.GradeTo places a building
            BLD[] old = Blds(T);
            for (int i = 0; i < old.Length; i++) old[i].BuildDestroy(false);
            int cnt = int.Parse(sav.ReadLine());
            for (int i = 0; i < cnt; i++)
            {
                int id = int.Parse(sav.ReadLine());
                Vector3 pos = new Vector3(float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()));
                float yRot = float.Parse(sav.ReadLine());
                GameObject item = Instantiate(U.BuildPrefabs[id], pos, Quaternion.Euler(0, yRot, 0));
                BLD bld = item.GetComponent<BLD>();
                bld.MyTerra = T;
                item.tag = T.gameObject.tag;
                for (int j = 0; j < bld.Tov.Length; j++) { bld.Tov[j] = int.Parse(sav.ReadLine()); bld.TovVIRT[j] = bld.Tov[j]; }
                bld.RefreshStorageVis();
            }
            T.RequestBldReset = 3;
        }
        sav.Close();
        U.RefillFuncArray();
        U.RefreshDate();
        U.SetGameCamera();
        H.Show_Cursor();
        U.CinamaticUI.SetActive(false);
        U.transform.GetChild(0).gameObject.SetActive(true);
        U.SetCamDefault();
        H_Sound_Music.playTrack(0);
    }

    static BLD[] Blds(TERRA T)
    {
        System.Collections.Generic.List<BLD> list = new System.Collections.Generic.List<BLD>();
        GameObject[] all = GameObject.FindGameObjectsWithTag(T.gameObject.tag);
        for (int i = 0; i < all.Length; i++)
            if (all[i].GetComponent<BLD>() != null) list.Add(all[i].GetComponent<BLD>());
        return list.ToArray();
    }
    static void SaveArr(StreamWriter sav, int[] arr)
    {
        for (int i = 0; i < arr.Length; i++) sav.WriteLine(arr[i]);
    }
    static void LoadArr(StreamReader sav, int[] arr)
    {
        for (int i = 0; i < arr.Length; i++) arr[i] = int.Parse(sav.ReadLine());
    }
}
