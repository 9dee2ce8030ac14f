/*
 * Counts the finished buildings on the current terra whose BuildID appears in IDcheck, shows that
 * count, and toggles highlight objects over those buildings. OnEnable refreshes the label and the
 * highlight button. ToggleHighlight switches every matching building's highlight on or off
 * together, using each building's HLholder as the record of whether it is lit. Both methods read
 * USER_UI.singletone.CurrentTerra, so they act on whichever terra is current when they are called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountHighlighter : MonoBehaviour
{
    /// <summary>
    /// BuildIDs to match; a value listed twice makes each matching building count twice.
    /// </summary>
    [SerializeField] int[] IDcheck;
    [SerializeField] Text Self;
    [SerializeField] GameObject HighlightButton;

    void OnEnable()
    {
        int MyCount = 0; //ReactorsCount(13,43) AtomReactor(34,35) MedicStation(33) StoreHouse(1)
        for (int i = 0; i < USER_UI.singletone.CurrentTerra.AllBlds.Length; i++)
        {
            // A slot counts only when AllBldsBOOL marks it and the building is not under
            // construction; with &&, AllBlds[i] is dereferenced only after the flag check passes.
            if (USER_UI.singletone.CurrentTerra.AllBldsBOOL[i] && !USER_UI.singletone.CurrentTerra.AllBlds[i].ImUndeConstruct)
            {
                for (int t = 0; t < IDcheck.Length; t++)
                {
                    if (USER_UI.singletone.CurrentTerra.AllBlds[i].BuildID == IDcheck[t])
                    {
                        MyCount++;
                    }
                }
            }
        }
        // A zero count blanks the label and hides the highlight button.
        if (MyCount == 0)
        {
            Self.text = "";
            HighlightButton.SetActive(false);
        }
        else
        {
            Self.text = MyCount.ToString();
            HighlightButton.SetActive(true);
        }
    }

    /// <summary>
    /// If any matching building already has a highlight, all matching highlights are destroyed;
    /// otherwise one is created for each matching building that lacks it. A mixed state therefore
    /// resolves to off.
    /// </summary>
    public void ToggleHighlight()
    {
        bool ON = false;
        for (int i = 0; i < USER_UI.singletone.CurrentTerra.AllBlds.Length; i++)
        {
            if (USER_UI.singletone.CurrentTerra.AllBldsBOOL[i] && !USER_UI.singletone.CurrentTerra.AllBlds[i].ImUndeConstruct)
            {
                for (int t = 0; t < IDcheck.Length; t++)
                {
                    if (USER_UI.singletone.CurrentTerra.AllBlds[i].BuildID == IDcheck[t])
                    {
                        if (USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder != null)
                        {
                            ON = true;
                            // Leaves only the IDcheck loop; the outer scan keeps going, which
                            // cannot change ON.
                            break;
                        }
                    }
                }
            }
        }
        if (!ON)
        {
            for (int i = 0; i < USER_UI.singletone.CurrentTerra.AllBlds.Length; i++)
            {
                if (USER_UI.singletone.CurrentTerra.AllBldsBOOL[i] && !USER_UI.singletone.CurrentTerra.AllBlds[i].ImUndeConstruct)
                {
                    for (int t = 0; t < IDcheck.Length; t++)
                    {
                        if (USER_UI.singletone.CurrentTerra.AllBlds[i].BuildID == IDcheck[t])
                        {
                            if (USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder == null)
                            {
                                // Buildings with ImDownBuilding get the down-level prefab; both
                                // variants are placed at the building's position with H.ZeroAngle.
                                if (USER_UI.singletone.CurrentTerra.AllBlds[i].ImDownBuilding)
                                {
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder = Instantiate(USER_UI.singletone.HighlighterPREFAB_DownLevel, 
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].transform.position, H.ZeroAngle);
                                    // The highlight root and its first two children take the layer
                                    // of the building's first child, so the prefab must have at
                                    // least two children.
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.layer = USER_UI.singletone.CurrentTerra.AllBlds[i].transform.GetChild(0).gameObject.layer;
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.transform.GetChild(0).gameObject.layer = USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.layer;
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.transform.GetChild(1).gameObject.layer = USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.layer;
                                }
                                else
                                {
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder = Instantiate(USER_UI.singletone.HighlighterPREFAB, 
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].transform.position, H.ZeroAngle);
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.layer = USER_UI.singletone.CurrentTerra.AllBlds[i].transform.GetChild(0).gameObject.layer;
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.transform.GetChild(0).gameObject.layer = USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.layer;
                                    USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.transform.GetChild(1).gameObject.layer = USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder.layer;
                                }
                            }
                        }
                    }
                }
            }//_________1
        }//_________2
        else
        {
            for (int i = 0; i < USER_UI.singletone.CurrentTerra.AllBlds.Length; i++)
            {
                if (USER_UI.singletone.CurrentTerra.AllBldsBOOL[i] && !USER_UI.singletone.CurrentTerra.AllBlds[i].ImUndeConstruct)
                {
                    for (int t = 0; t < IDcheck.Length; t++)
                    {
                        if (USER_UI.singletone.CurrentTerra.AllBlds[i].BuildID == IDcheck[t])
                        {
                            if (USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder != null)
                            {
                                // Destroy takes effect after the current update. Afterwards
                                // Unity's null comparison treats HLholder as null, so the next
                                // toggle sees these buildings as unlit and creates new highlights.
                                Destroy(USER_UI.singletone.CurrentTerra.AllBlds[i].HLholder);
                            }
                        }
                    }
                }
            }//_________1
        }//_______2
    }
}
