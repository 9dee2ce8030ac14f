/*
 * Stores a UI Text's original string, which H_Localization uses as its lookup key.
 */
using UnityEngine;
using UnityEngine.UI;

public class H_HolderLoca : MonoBehaviour
{
    public string LocaLink;
}
