/*
 * Keeps a static table that maps each lowercase key to a row of strings, one per language, and
 * applies it to every UI Text. Awake sets the IsSteam flag from files in persistentDataPath, picks
 * a starting LANG from the system language if none is set yet, and loads the column files through
 * H_LoadText_CSV.LoadColumnToArray. Start then calls SetLang. On its first run SetLang tags each
 * non-empty Text with an H_HolderLoca holding its original string, and on every run it rewrites
 * those texts through GetTextLang. SetLangDropDown switches to the language chosen in the
 * dropdown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class H_Localization : MonoBehaviour
{
    public Dropdown LangList;
    /// <summary>
    /// The table is static, so it survives scene reloads, and the first file that defines a key
    /// keeps it.
    /// </summary>
    static Dictionary<string, string[]> Lang = new Dictionary<string, string[]>();
    public string[] LocalizationFilenames;

    /// <summary>
    /// Stays true until the first SetLang finishes and controls the one-time tagging of texts.
    /// </summary>
    public static bool FirstInit = true;
    /// <summary>
    /// A value of -1 means no language is chosen yet, and GetTextLang then returns the fallback
    /// text.
    /// </summary>
    public static int LANG = -1;
    public static bool Overheat = false;

    public void SetLangDropDown()
    {
        SetLang(LangList.value);
    }

    public void SetLang(int LangIndex)
    {
        LANG = LangIndex;
        Overheat = LANG == 2;

        // The value is compared first so the dropdown is assigned only when it differs from the
        // chosen index.
        if (LangList.value != LangIndex)
        {
            LangList.value = LangIndex;
        }

        if (FirstInit)
        {
            // FindObjectsOfTypeAll also returns inactive objects and assets, and DestroyImmediate
            // with true is allowed to remove holders from assets, so the first run starts with no
            // holders.
            H_HolderLoca[] holders = (H_HolderLoca[])Resources.FindObjectsOfTypeAll(typeof(H_HolderLoca));
            for (int i = 0; i < holders.Length; i++)
            {
                DestroyImmediate(holders[i], true);
            }
        }

        // Inactive Texts are included, so hidden menus get translated too.
        Text[] texts = (Text[])Resources.FindObjectsOfTypeAll(typeof(Text));
        for (int i = 0; i < texts.Length; i++)
        {
            if (texts[i].text.Length > 0)
            {
                // On the first run each Text's current string becomes its key, so later calls
                // translate from that key and not from text that is already translated.
                if (FirstInit && texts[i].GetComponent<H_HolderLoca>() == null)
                {
                    texts[i].gameObject.AddComponent<H_HolderLoca>();
                    texts[i].GetComponent<H_HolderLoca>().LocaLink = texts[i].text;
                }

                var Holder = texts[i].GetComponent<H_HolderLoca>();
                if (Holder != null && Holder.LocaLink.Length > 0)
                {
                    // The current text is passed as the fallback, so a key missing from the table
                    // leaves the text unchanged.
                    texts[i].text = GetTextLang(Holder.LocaLink, texts[i].text);
                }
            }
        }

        if (FirstInit) FirstInit = false;
    }

    /// <summary>
    /// Keys are matched in lower case, so "Play" and "PLAY" both find the entry stored under
    /// "play". LANG must be a valid index into the 16-slot row, and with IsSteam slot 15 is left
    /// null.
    /// </summary>
    public static string GetTextLang(string code, string WasText = "")
    {
        if (LANG != -1)
        {
            string _Code = code.ToLower();
            int WichLang = LANG;

            if (Lang.ContainsKey(_Code))
                return Lang[_Code][WichLang];
            else
                return WasText;
        }
        else
            return WasText;
    }


    void Start()
    {
        // This runs after Awake has chosen LANG and filled the table, so the first SetLang sees
        // every loaded key.
        SetLang(LANG);
    }

    void Awake()
    {
        bool IsSteam = false;

        // If settings.conf is absent, persist.conf is written with "1", and IsSteam is then true
        // whenever persist.conf exists.
        if (!File.Exists(Application.persistentDataPath + "/settings.conf"))
        {
            StreamWriter create = File.CreateText(Application.persistentDataPath + "/persist.conf");
            create.Write("1");
            create.Close();
        }

        if (File.Exists(Application.persistentDataPath + "/persist.conf"))
        {
            IsSteam = true;
        }

        if (IsSteam)
        {
            // With IsSteam the third dropdown option is removed and Lines below is built without
            // the RUS column.
            LangList.options.RemoveAt(2);
        }

        // The system language sets LANG only when no earlier choice exists, and because LANG is
        // static a choice survives scene reloads.
        if (LANG == -1)
        {
            LANG = 0;
            // The two tables differ by the missing column. German maps to 3 with IsSteam and to 4
            // without, which is where GER sits in each Lines layout. Languages not listed keep 0.
            if (IsSteam)
            {
                if (Application.systemLanguage == SystemLanguage.Chinese) LANG = 1;
                else if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian) LANG = 2;
                else if (Application.systemLanguage == SystemLanguage.German) LANG = 3;
                else if (Application.systemLanguage == SystemLanguage.French) LANG = 4;
                else if (Application.systemLanguage == SystemLanguage.Italian) LANG = 5;
                else if (Application.systemLanguage == SystemLanguage.Japanese) LANG = 6;
                else if (Application.systemLanguage == SystemLanguage.Czech) LANG = 7;
                else if (Application.systemLanguage == SystemLanguage.Turkish) LANG = 8;
                else if (Application.systemLanguage == SystemLanguage.Polish) LANG = 9;
                else if (Application.systemLanguage == SystemLanguage.Korean) LANG = 10;
                else if (Application.systemLanguage == SystemLanguage.Spanish) LANG = 11;
                else if (Application.systemLanguage == SystemLanguage.Portuguese) LANG = 13;
                else if (Application.systemLanguage == SystemLanguage.Hungarian) LANG = 14;
            }
            else
            {
                // Without IsSteam, ChineseTraditional explicitly keeps index 0.
                if (Application.systemLanguage == SystemLanguage.Chinese) LANG = 1;
                else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) LANG = 0;
                else if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian) LANG = 3;
                else if (Application.systemLanguage == SystemLanguage.German) LANG = 4;
                else if (Application.systemLanguage == SystemLanguage.French) LANG = 5;
                else if (Application.systemLanguage == SystemLanguage.Italian) LANG = 6;
                else if (Application.systemLanguage == SystemLanguage.Japanese) LANG = 7;
                else if (Application.systemLanguage == SystemLanguage.Czech) LANG = 8;
                else if (Application.systemLanguage == SystemLanguage.Turkish) LANG = 9;
                else if (Application.systemLanguage == SystemLanguage.Polish) LANG = 10;
                else if (Application.systemLanguage == SystemLanguage.Korean) LANG = 11;
                else if (Application.systemLanguage == SystemLanguage.Spanish) LANG = 12;
                else if (Application.systemLanguage == SystemLanguage.Portuguese) LANG = 14;
                else if (Application.systemLanguage == SystemLanguage.Hungarian) LANG = 15;
            }
        }

        if (LocalizationFilenames.Length > 0)
        {
            for (int i = 0; i < LocalizationFilenames.Length; i++)
            {
                // Each language is a separate file named after the base name plus a suffix such as
                // _KEY or _ENG, and rows line up by index across all of them.
                string[] __Keys = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_KEY");
                string[] __ENG = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_ENG");
                string[] __UKR = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_UKR");
                string[] __RUS = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_RUS");
                string[] __CHI = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_CHI");
                string[] __GER = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_GER");
                string[] __FRA = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_FRA");
                string[] __ITA = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_ITA");
                string[] __JAP = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_JAP");
                string[] __CZE = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_CZE");
                string[] __TRA = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_TRA");
                string[] __POL = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_POL");
                string[] __KOR = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_KOR");
                string[] __SPA = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_SPA");
                string[] __SPA2 = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_SPA2");
                string[] __TUR = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_TUR");
                string[] __POR = H_LoadText_CSV.LoadColumnToArray(LocalizationFilenames[i] + "_POR");
                // The pipe character is turned into a line break. Rows are matched by index, so
                // every column needs at least as many rows as ENG. RUS is skipped when IsSteam is
                // set.
                for (int ii = 0; ii < __ENG.Length; ii++)
                {
                    __ENG[ii] = __ENG[ii].Replace('|', '\n');
                    if (!IsSteam) __RUS[ii] = __RUS[ii].Replace('|', '\n');
                    __UKR[ii] = __UKR[ii].Replace('|', '\n');
                    __CHI[ii] = __CHI[ii].Replace('|', '\n');
                    __GER[ii] = __GER[ii].Replace('|', '\n');
                    __FRA[ii] = __FRA[ii].Replace('|', '\n');
                    __ITA[ii] = __ITA[ii].Replace('|', '\n');
                    __JAP[ii] = __JAP[ii].Replace('|', '\n');
                    __CZE[ii] = __CZE[ii].Replace('|', '\n');
                    __TRA[ii] = __TRA[ii].Replace('|', '\n');
                    __POL[ii] = __POL[ii].Replace('|', '\n');
                    __KOR[ii] = __KOR[ii].Replace('|', '\n');
                    __SPA[ii] = __SPA[ii].Replace('|', '\n');
                    __SPA2[ii] = __SPA2[ii].Replace('|', '\n');
                    __TUR[ii] = __TUR[ii].Replace('|', '\n');
                    __POR[ii] = __POR[ii].Replace('|', '\n');
                }

                
                for (int ii = 0; ii < __Keys.Length; ii++)
                {
                    // Keys of zero or one character are skipped, which also drops blank lines.
                    if (__Keys[ii].Length > 1)
                    {
                        // In the row, slot 0 is ENG and slot 1 is UKR, and the other columns
                        // follow in the order below. IsSteam leaves out RUS, which shifts the rest
                        // down by one and leaves slot 15 null.
                        string[] Lines = new string[16];
                        Lines[0] = __ENG[ii];
                        Lines[1] = __UKR[ii];
                        if (!IsSteam)
                        {
                            Lines[2] = __RUS[ii];
                            Lines[3] = __CHI[ii];
                            Lines[4] = __GER[ii];
                            Lines[5] = __FRA[ii];
                            Lines[6] = __ITA[ii];
                            Lines[7] = __JAP[ii];
                            Lines[8] = __CZE[ii];
                            Lines[9] = __TRA[ii];
                            Lines[10] = __POL[ii];
                            Lines[11] = __KOR[ii];
                            Lines[12] = __SPA[ii];
                            Lines[13] = __SPA2[ii];
                            Lines[14] = __TUR[ii];
                            Lines[15] = __POR[ii];
                        }
                        else
                        {
                            Lines[2] = __CHI[ii];
                            Lines[3] = __GER[ii];
                            Lines[4] = __FRA[ii];
                            Lines[5] = __ITA[ii];
                            Lines[6] = __JAP[ii];
                            Lines[7] = __CZE[ii];
                            Lines[8] = __TRA[ii];
                            Lines[9] = __POL[ii];
                            Lines[10] = __KOR[ii];
                            Lines[11] = __SPA[ii];
                            Lines[12] = __SPA2[ii];
                            Lines[13] = __TUR[ii];
                            Lines[14] = __POR[ii];
                        }

                        string _Code = __Keys[ii].ToLower();
                        // A key that is already present, from an earlier file or an earlier Awake,
                        // is not overwritten.
                        if (!Lang.ContainsKey(_Code))
                            Lang.Add(_Code, Lines);
                    }
                }
            }
        }
    }
}
