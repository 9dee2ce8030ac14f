/*
 * A component holding one inspector-visible GameObject reference; it has no behaviour of its own.
 */
using UnityEngine;

public class AutoBrdg : MonoBehaviour
{
	public GameObject HaveBrige;
}
