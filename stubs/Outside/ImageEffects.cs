// Stand-in for Unity's legacy Standard Assets image effects (namespace UnityStandardAssets.ImageEffects):
// renderer effects, here plain behaviours that hold their values.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour
	{
		public float bloomIntensity = 0.5f;
	}

	public class Antialiasing : MonoBehaviour
	{
	}

	public class TiltShift : MonoBehaviour
	{
	}

	public class DepthOfField : MonoBehaviour
	{
	}
}
