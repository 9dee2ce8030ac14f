/*
 * Links a component to its TERRA; CountBuildings adds each one to ZeppelinTransport.
 */
using UnityEngine;

public class TRANSP_ZEP : MonoBehaviour
{
	public TERRA MyTerra;

	public bool AtHome;
}
