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

    // a: load only the world (colonies and buildings), as a menu background; b: put the game view up as a new game without cutscene does
    public static void LOAD(bool a, bool b)
    {
        USER_UI U = USER_UI.singletone;
        StreamReader sav = new StreamReader(Application.persistentDataPath + "/save13" + SAVESLOT + ".save");
        //date
        int day = int.Parse(sav.ReadLine());
        int mon = int.Parse(sav.ReadLine());
        int yer = int.Parse(sav.ReadLine());
        int minutes = int.Parse(sav.ReadLine());
        //mode
        bool allBlds = bool.Parse(sav.ReadLine());
        bool orbital = bool.Parse(sav.ReadLine());
        bool disaster = bool.Parse(sav.ReadLine());
        bool maradeurs = bool.Parse(sav.ReadLine());
        bool towerDef = bool.Parse(sav.ReadLine());
        bool unlimMoney = bool.Parse(sav.ReadLine());
        bool freeBuild = bool.Parse(sav.ReadLine());
        bool simulation = bool.Parse(sav.ReadLine());
        int wave = int.Parse(sav.ReadLine());
        int authority = int.Parse(sav.ReadLine());
        //research
        bool[] univ = new bool[U.UnivDone.Length];
        for (int i = 0; i < univ.Length; i++) univ[i] = bool.Parse(sav.ReadLine());
        int univResearch = int.Parse(sav.ReadLine());
        float waterADD = float.Parse(sav.ReadLine());
        float enterADD = float.Parse(sav.ReadLine());
        float fishADD = float.Parse(sav.ReadLine());
        float solarADD = float.Parse(sav.ReadLine());
        float windADD = float.Parse(sav.ReadLine());
        float metalADD = float.Parse(sav.ReadLine());
        float uranADD = float.Parse(sav.ReadLine());
        if (!a)
        {
            U.DayOfRule = day;
            U.MonOfRule = mon;
            U.YerOfRule = yer;
            USER_UI.MinutesOfDay = minutes;
            USER_UI.Allow_AllBlds = allBlds;
            USER_UI.Allow_OrbitalOrder = orbital;
            USER_UI.Allow_Disaster = disaster;
            USER_UI.Allow_DisasterMaradeurs = maradeurs;
            USER_UI.Allow_TOWER_DEFENCE_MODE = towerDef;
            USER_UI.Allow_UnlimMoney = unlimMoney;
            USER_UI.Allow_FreeBuild = freeBuild;
            USER_UI.SIMULATION = simulation;
            U.TOWERDEF_WAVE = wave;
            USER_UI.PointsOfAuthority = authority;
            for (int i = 0; i < univ.Length; i++) U.UnivDone[i] = univ[i];
            U.UniverResearch = univResearch;
            TERRA.WaterADD = waterADD;
            TERRA.EnterADD = enterADD;
            TERRA.FishADD = fishADD;
            TERRA.SolarADD = solarADD;
            TERRA.WindADD = windADD;
            TERRA.MetalADD = metalADD;
            TERRA.UranADD = uranADD;
            U.Mode_Selected = true;
            USER_UI.AutoSaveTimer = 0;
        }
        //colonies
        for (int t = 0; t < U.AllTERRA.Length; t++)
        {
            TERRA T = U.AllTERRA[t];
            bool cliffActive = bool.Parse(sav.ReadLine());
            U.NewCliff[t].transform.position = new Vector3(float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()), float.Parse(sav.ReadLine()));
            U.NewCliff[t].SetActive(cliffActive);
            int money = int.Parse(sav.ReadLine());
            int popul = int.Parse(sav.ReadLine());
            int populVirt = int.Parse(sav.ReadLine());
            int credit = int.Parse(sav.ReadLine());
            int creditor = int.Parse(sav.ReadLine());
            int tax = int.Parse(sav.ReadLine());
            float accum = float.Parse(sav.ReadLine());
            float accumUsage = float.Parse(sav.ReadLine());
            if (!a)
            {
                T.ICmoney = money;
                T.PopulationCount = popul;
                T.PopulationCountVirt = populVirt;
                T.Credit = credit;
                T.CreditorTerra = creditor;
                T.TaxValue = tax;
                T.EnergyProduce_Accum = accum;
                T.EnergyProduce_Accum_usage = accumUsage;
            }
            for (int i = 0; i < T.LActive.Length; i++)
            {
                bool law = bool.Parse(sav.ReadLine());
                int lawY = int.Parse(sav.ReadLine());
                int lawM = int.Parse(sav.ReadLine());
                int lawD = int.Parse(sav.ReadLine());
                if (!a) { T.LActive[i] = law; T.LSignDateY[i] = lawY; T.LSignDateM[i] = lawM; T.LSignDateD[i] = lawD; }
            }
            LoadArr(sav, T.Portal_SellMore, a); LoadArr(sav, T.Portal_BuyLess, a); LoadArr(sav, T.Portal_OnceSell, a); LoadArr(sav, T.Portal_OnceBuy, a);
            LoadArr(sav, T.Bridge1_SellMore, a); LoadArr(sav, T.Bridge1_BuyLess, a); LoadArr(sav, T.Bridge1_OnceSell, a); LoadArr(sav, T.Bridge1_OnceBuy, a);
            LoadArr(sav, T.Bridge2_SellMore, a); LoadArr(sav, T.Bridge2_BuyLess, a); LoadArr(sav, T.Bridge2_OnceSell, a); LoadArr(sav, T.Bridge2_OnceBuy, a);
            LoadArr(sav, T.Space_SellMore, a); LoadArr(sav, T.Space_BuyLess, a); LoadArr(sav, T.Space_OnceSell, a); LoadArr(sav, T.Space_OnceBuy, a);
            LoadArr(sav, T.Ice_SellMore, a); LoadArr(sav, T.Ice_BuyLess, a); LoadArr(sav, T.Ice_OnceSell, a); LoadArr(sav, T.Ice_OnceBuy, a);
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
        if (b)
        {
            U.RefreshDate();
            U.SetGameCamera();
            H.Show_Cursor();
            U.CinamaticUI.SetActive(false);
            U.transform.GetChild(0).gameObject.SetActive(true);
            U.SetCamDefault();
            H_Sound_Music.playTrack(0);
        }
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
    static void LoadArr(StreamReader sav, int[] arr, bool skip)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            int v = int.Parse(sav.ReadLine());
            if (!skip) arr[i] = v;
        }
    }
}
