using UnityEngine;

/// <summary>
/// Four Transform arrays set in the Inspector; this script holds no logic.
/// </summary>
public class ConnectZoneList : MonoBehaviour
{
    public Transform[] Wlist;
    public Transform[] Alist;
    public Transform[] Slist;
    public Transform[] Dlist;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
