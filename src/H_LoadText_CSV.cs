/*
 * Loads text and splits it into lines. When H.DEV_MODE is true the text comes from a file under
 * Pre_Resources, otherwise from a Resources TextAsset, and both methods return null when that
 * asset is missing. The static asset and alltext fields are cleared on each call.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System;

public class H_LoadText_CSV : MonoBehaviour 
{
	public GameObject prefLoot;
	public Transform TovarList;

	//CSV
	static TextAsset asset;
    static string alltext;

    public static string[] LoadTextToArray(string FilenameCSV) 
	{
		string[] splitCSV = null;
		asset = null;
		alltext = null;
        string[] LineSplits = new string[] { "\n", "\n\r", "\r", "\r\n" };
		if (H.DEV_MODE)
		{
			alltext = File.ReadAllText("Pre_Resources\\" + FilenameCSV + ".csv");
			
			if (alltext == null) 
			{
                Debug.Log("no such file: " + FilenameCSV + ".csv");
			}
            else
            {
                splitCSV = alltext.Split(LineSplits, System.StringSplitOptions.None);
			}
		}
		else
		{
			asset = Resources.Load(FilenameCSV) as TextAsset;
			if(asset == null) 
			{
                Debug.Log("no such file: " + FilenameCSV + ".csv");
            }
            else
            {
                splitCSV = asset.text.Split(LineSplits, System.StringSplitOptions.None);
            }
		}
		
        return splitCSV;
    }
	public static string[] LoadColumnToArray(string FilenameCSV) 
	{
		string[] splitCSV = null;
		asset = null;
		alltext = null;
		if (H.DEV_MODE)
		{
			// ReadAllLines already drops line endings, so the trimming below is applied only in
			// the Resources branch.
			splitCSV = File.ReadAllLines ("Pre_Resources\\" + FilenameCSV + ".txt");
		}
		else
		{
			asset = Resources.Load(FilenameCSV) as TextAsset;
			if(asset == null) {
				Debug.Log("no such file: " + FilenameCSV + ".csv");
				} else {
					splitCSV = asset.text.Split('\n');
				}
			for (int i = 0; splitCSV != null && i < splitCSV.Length; i++)
			{
				// Each non-empty line loses its last character, so "abc\r" from a CRLF file
				// becomes "abc".
				if(splitCSV[i].Length > 0)
                    splitCSV[i] = splitCSV[i].Remove(splitCSV[i].Length - 1, 1);
			}
		}
		return splitCSV;
	}
}
