/*
 * A component holding one inspector-visible float value; it has no behaviour of its own.
 */
using UnityEngine;

public class AutoRoad : MonoBehaviour
{
	public float rebuildRoads;
}
