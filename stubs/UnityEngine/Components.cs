// Stand-in for Unity's built-in components (camera, light, audio, animation, particles, renderers, colliders), not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Depth = 3 }
	public enum TransparencySortMode { CustomAxis = 3 }
	public enum LightShadows { Soft = 2 }
	public enum ForceMode { Force = 0, Impulse = 1 }
	public enum WrapMode { Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public int eventMask = -1;
		public TransparencySortMode transparencySortMode;
		float m_Aspect = -1f;

		public float aspect { get => m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }
		public void ResetAspect() => m_Aspect = -1f;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)(rect.width * Screen.width);
		public int pixelHeight => (int)(rect.height * Screen.height);
		/// <summary>
		/// Does nothing here; in Unity it makes this camera the current one for low-level
		/// rendering.
		/// </summary>
		public static void SetupCurrent(Camera cur) { }

		float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic) return new Vector3(l.x / (2f * orthographicSize * aspect) + 0.5f, l.y / (2f * orthographicSize) + 0.5f, l.z);
			float t = TanHalf;
			return new Vector3(l.x / (l.z * t * aspect) * 0.5f + 0.5f, l.y / (l.z * t) * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
		// the inverse of WorldToScreenPoint
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect r = pixelRect;
			float vx = (position.x - r.x) / r.width - 0.5f, vy = (position.y - r.y) / r.height - 0.5f;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(vx * 2f * orthographicSize * aspect, vy * 2f * orthographicSize, 0f), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(vx * 2f * TanHalf * aspect, vy * 2f * TanHalf, 1f));
		}
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightShadows shadows;
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		// as in Unity: the source plays its clip when its object becomes active
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public float spatialBlend;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		bool m_Playing, m_Paused;
		float m_StartTime, m_Time;

		float Elapsed => (Time.unscaledTime - m_StartTime) * Mathf.Abs(pitch);
		bool Finished => !loop && clip != null && Elapsed >= clip.length;
		public bool isPlaying => m_Playing && !m_Paused && !Finished;
		public float time
		{
			get
			{
				if (!m_Playing || m_Paused) return m_Time;
				float len = clip != null ? clip.length : 0f;
				if (len <= 0f) return 0f;
				return loop ? Elapsed % len : Mathf.Min(Elapsed, len);
			}
			set { m_Time = value; m_StartTime = Time.unscaledTime - value / Mathf.Max(Mathf.Abs(pitch), 1E-06f); }
		}
		public void Play()
		{
			if (clip == null) return;
			if (m_Paused) { UnPause(); return; }
			m_Playing = true;
			time = 0f;
		}
		public void Pause() { if (isPlaying) { m_Time = time; m_Paused = true; } }
		public void UnPause() { if (m_Paused) { m_Paused = false; time = m_Time; } }
		public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; }
	}

	public struct AnimatorStateInfo
	{
		public float speed { get; internal set; }
	}

	// an animator controller: its states' clip length (s) and speed; the first is the default state
	public class RuntimeAnimatorController : Object
	{
		public AnimatorState[] states = new AnimatorState[0];
	}

	[Serializable]
	public class AnimatorState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
	}

	// layer 0 only: a state played runs its clip, then the default state follows; no controller, no state (speed 0)
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		[NonSerialized] AnimatorState m_State;
		[NonSerialized] float m_Start, m_Done;

		AnimatorState Current
		{
			get
			{
				if (runtimeAnimatorController == null || runtimeAnimatorController.states.Length == 0) return null;
				AnimatorState first = runtimeAnimatorController.states[0];
				if (m_State == null || (m_State != first && m_Done + (Time.time - m_Start) * speed * m_State.speed >= m_State.length)) m_State = first;
				return m_State;
			}
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			AnimatorState s = runtimeAnimatorController == null ? null : Array.Find(runtimeAnimatorController.states, x => x.name == stateName);
			if (s == null) return;
			m_State = s;
			m_Start = Time.time;
			m_Done = normalizedTime * s.length;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
			=> new AnimatorStateInfo { speed = Current != null ? Current.speed : 0f };
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	[Serializable]
	public sealed class AnimationState
	{
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}

	// enabled states advance each frame after Update; Default stops and rewinds at the end, Loop wraps, ClampForever goes on
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		bool m_Playing;

		public bool isPlaying => m_Playing;
		public AnimationState this[string name]
		{
			get
			{
				// Any name gets a new empty state here; Unity's indexer gives null for a name that
				// was never added.
				if (!m_States.TryGetValue(name, out AnimationState s))
					m_States[name] = s = new AnimationState();
				return s;
			}
		}
		// the default clip alone, or without one every state
		public bool Play()
		{
			// Without a default clip this enables every known state and still returns true; Unity
			// plays only the default clip and returns false when there is none.
			foreach (AnimationState s in m_States.Values) s.enabled = clip == null;
			if (clip != null) this[clip.name].enabled = true;
			m_Playing = true;
			return true;
		}
		public void Stop()
		{
			m_Playing = false;
			foreach (AnimationState s in m_States.Values) { s.enabled = false; s.time = 0f; }
		}
		public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; this[newName].length = clip != null ? clip.length : 1f; }

		internal void Tick(float dt)
		{
			if (!m_Playing || m_States.Count == 0) return;
			bool any = false;
			foreach (AnimationState s in m_States.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : (s.clip != null ? s.clip.wrapMode : WrapMode.Default);
				// PingPong wraps like Loop here; Unity plays it forward, then backward.
				if (w == WrapMode.Loop || w == WrapMode.PingPong) { if (s.length > 0f) s.time = Mathf.Repeat(s.time, s.length); }
				else if (w != WrapMode.ClampForever && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) { s.enabled = false; s.time = 0f; }
				any |= s.enabled;
			}
			m_Playing = any;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			internal ParticleSystem m_System;
			public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
		}

		internal bool m_EmissionEnabled = true;
		int m_Count;
		public float startRotation;
		public int maxParticles = 1000;

		public EmissionModule emission => new EmissionModule { m_System = this };
		public bool enableEmission { get => m_EmissionEnabled; set => m_EmissionEnabled = value; }
		public int particleCount => m_Count;
		/// <summary>
		/// Particles only accumulate up to maxParticles; nothing simulates or ages them, unlike
		/// Unity, where they die after their lifetime.
		/// </summary>
		public void Emit(int count) => m_Count = Math.Min(maxParticles, m_Count + Math.Max(0, count));
	}

	public class Renderer : Component
	{
		[NonSerialized] internal bool m_Enabled = true;
		Material[] m_SharedMaterials = new Material[0];
		[NonSerialized] bool m_Instanced;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public Material sharedMaterial
		{
			// Write-only here; Unity's sharedMaterial can also be read back.
			set { if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1]; m_SharedMaterials[0] = value; m_Instanced = false; }
		}
		// .material gives this renderer its own copy on first use, as in Unity
		public Material material
		{
			get
			{
				if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[] { new Material((Shader)null) };
				Instance();
				return m_SharedMaterials[0];
			}
			set => sharedMaterial = value;
		}
		void Instance()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_SharedMaterials.Length; i++)
				if (m_SharedMaterials[i] != null) m_SharedMaterials[i] = new Material(m_SharedMaterials[i]) { name = m_SharedMaterials[i].name + " (Instance)" };
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader, never null; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		public Material(Shader shader) { }
		public Material(Material source)
		{
			name = source.name;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
		}
		internal override Object CloneAsset() => new Material(this);
		public Color color => GetColor("_Color");
		public void SetColor(string name, Color value) => m_Colors[name] = value;
		public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : (name == "_Color" ? Color.white : Color.clear);
		/// <summary>
		/// Does nothing here; Unity stores the value on the material.
		/// </summary>
		public void SetFloat(string name, float value) { }
	}

	public class Mesh : Object
	{
	}

	public sealed class RenderSettings : Object
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float reflectionIntensity = 1f;
		internal static void ResetState()
		{
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			fogColor = Color.gray; fogDensity = 0.01f; reflectionIntensity = 1f;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		/// <summary>
		/// The force methods do nothing and no physics runs in this stub, so bodies never move as
		/// they would in Unity.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) { }
	}

	public class Collider : Component
	{
		[NonSerialized] internal bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// the world box that holds the turned box, as in Unity
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), Physics.Turned(transform.rotation, new Vector3(size.x * s.x, size.y * s.y, size.z * s.z)));
			}
		}
	}
	public class MeshCollider : Collider { }
	public class ReflectionProbe : Behaviour
	{
		public float intensity = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public struct LayerMask
	{
		int m_Mask;
		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
	}
}
