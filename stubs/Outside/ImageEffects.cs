// Stand-in for the Standard Assets image effects (UnityStandardAssets.ImageEffects): plain behaviours holding their values.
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
