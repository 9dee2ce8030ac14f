// Stand-in for EntroPi's Cloud Shadows asset: a renderer effect, here a plain behaviour.
using UnityEngine;

namespace EntroPi
{
	public class CloudShadows : MonoBehaviour
	{
	}
}
