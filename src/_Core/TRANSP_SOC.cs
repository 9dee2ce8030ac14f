/*
 * Links a component to its TERRA; CountBuildings adds each one to that colony's SocialTransport.
 */
using UnityEngine;

public class TRANSP_SOC : MonoBehaviour
{
	public TERRA MyTerra;
}
