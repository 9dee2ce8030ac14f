// Stand-in for Unity's legacy Standard Assets image effects (namespace UnityStandardAssets.ImageEffects):
// renderer effects, here plain behaviours that hold their values.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour
	{
	}

	public class Bloom : PostEffectsBase
	{
		public float bloomIntensity = 0.5f;
	}

	public class Antialiasing : PostEffectsBase
	{
	}

	public class TiltShift : PostEffectsBase
	{
	}

	public class DepthOfField : PostEffectsBase
	{
	}
}
