// Stand-in for Unity's built-in components (Camera, Light, audio, animation, particles, renderers, materials, rigidbody, colliders, ...), not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }
	public enum LightShadows { None, Hard, Soft }
	public enum LightType { Spot, Directional, Point, Area }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Camera : Behaviour
	{
		internal static Camera s_Current;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public int eventMask = -1;
		public TransparencySortMode transparencySortMode;
		public Vector3 transparencySortAxis = new Vector3(0f, 0f, 1f);
		public RenderTexture targetTexture;
		public bool allowHDR;
		public bool allowMSAA;
		public bool useOcclusionCulling = true;
		public DepthTextureMode depthTextureMode;
		float m_Aspect = -1f;

		public float aspect { get => m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }
		public void ResetAspect() => m_Aspect = -1f;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)(rect.width * Screen.width);
		public int pixelHeight => (int)(rect.height * Screen.height);
		public static Camera current => s_Current;
		public static void SetupCurrent(Camera cur) => s_Current = cur;
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.s_Cameras)
					if (!c.m_Destroyed && c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (Camera c in Engine.s_Cameras) if (!c.m_Destroyed && c.enabled && c.gameObject.activeInHierarchy) r.Add(c);
				return r.ToArray();
			}
		}
		public static int allCamerasCount => allCameras.Length;
		public void Render() { }

		float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic) return new Vector3(l.x / (2f * orthographicSize * aspect) + 0.5f, l.y / (2f * orthographicSize) + 0.5f, l.z);
			float t = TanHalf;
			return new Vector3(l.x / (l.z * t * aspect) * 0.5f + 0.5f, l.y / (l.z * t) * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Vector3 l;
			if (orthographic) l = new Vector3((p.x - 0.5f) * 2f * orthographicSize * aspect, (p.y - 0.5f) * 2f * orthographicSize, p.z);
			else
			{
				float t = TanHalf;
				l = new Vector3((p.x - 0.5f) * 2f * t * aspect * p.z, (p.y - 0.5f) * 2f * t * p.z, p.z);
			}
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
		public Ray ViewportPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			Vector3 o = transform.position;
			return new Ray(o, ViewportToWorldPoint(new Vector3(p.x, p.y, 1f)) - o);
		}
		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
	}

	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public float planeDistance = 100f;
		public int sortingOrder;
		public float scaleFactor = 1f;
		public bool overrideSorting;
		public bool pixelPerfect;
		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
		public float bounceIntensity = 1f;
		public float shadowStrength = 1f;
		public LightShadows shadows;
		public LightType type = LightType.Point;
		public int cullingMask = -1;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; set; }
		public int samples { get; set; }
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 2;
		public bool LoadAudioData() => true;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip(name, frequency > 0 ? (float)lengthSamples / frequency : 0f) { samples = lengthSamples, channels = channels, frequency = frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake = true;
		public float spatialBlend;
		public float panStereo;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public int priority = 128;
		public bool ignoreListenerPause;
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
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void Pause() { if (isPlaying) { m_Time = time; m_Paused = true; } }
		public void UnPause() { if (m_Paused) { m_Paused = false; time = m_Time; } }
		public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public struct AnimatorStateInfo
	{
		internal int m_NameHash;
		public float speed { get; internal set; }
		public float speedMultiplier => 1f;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public bool loop { get; internal set; }
		public int shortNameHash => m_NameHash;
		public int fullPathHash => m_NameHash;
		public bool IsName(string name) => Animator.StringToHash(name) == m_NameHash;
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly HashSet<int> m_Triggers = new HashSet<int>();
		int m_State;
		float m_StateStart;

		public static int StringToHash(string name) => name == null ? 0 : name.GetHashCode(StringComparison.Ordinal);
		public void Play(string stateName) => Play(stateName, -1, 0f);
		public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
		{
			m_State = stateNameHash;
			m_StateStart = Time.time - (float.IsInfinity(normalizedTime) ? 0f : normalizedTime);
		}
		public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
			=> new AnimatorStateInfo { m_NameHash = m_State, speed = speed, length = 1f, normalizedTime = (Time.time - m_StateStart) * speed };
		public void SetFloat(string name, float value) => m_Floats[StringToHash(name)] = value;
		public void SetFloat(int id, float value) => m_Floats[id] = value;
		public float GetFloat(string name) => m_Floats.TryGetValue(StringToHash(name), out float v) ? v : 0f;
		public float GetFloat(int id) => m_Floats.TryGetValue(id, out float v) ? v : 0f;
		public void SetBool(string name, bool value) => m_Bools[StringToHash(name)] = value;
		public void SetBool(int id, bool value) => m_Bools[id] = value;
		public bool GetBool(string name) => m_Bools.TryGetValue(StringToHash(name), out bool v) && v;
		public bool GetBool(int id) => m_Bools.TryGetValue(id, out bool v) && v;
		public void SetInteger(string name, int value) => m_Ints[StringToHash(name)] = value;
		public int GetInteger(string name) => m_Ints.TryGetValue(StringToHash(name), out int v) ? v : 0;
		public void SetTrigger(string name) => m_Triggers.Add(StringToHash(name));
		public void SetTrigger(int id) => m_Triggers.Add(id);
		public void ResetTrigger(string name) => m_Triggers.Remove(StringToHash(name));
		public void ResetTrigger(int id) => m_Triggers.Remove(id);
		public void Rebind() { }
		public void Update(float deltaTime) { }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public class TrackedReference { }

	[Serializable]
	public sealed class AnimationState : TrackedReference
	{
		public string name = "";
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
		public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
	}

	// Enabled states advance by deltaTime*speed each frame after Update; Once/Default stop and rewind at the end, Loop wraps, ClampForever keeps going.
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		bool m_Playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!m_States.TryGetValue(name, out AnimationState s))
					m_States[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying => m_Playing;
		public bool IsPlaying(string name) => m_Playing && m_States.TryGetValue(name, out AnimationState s) && s.enabled;
		public bool Play()
		{
			if (clip != null) return Play(clip.name);
			foreach (AnimationState s in m_States.Values) { s.enabled = true; s.weight = 1f; }
			m_Playing = true;
			return true;
		}
		public bool Play(PlayMode mode) => Play();
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			foreach (AnimationState s in m_States.Values) s.enabled = false;
			AnimationState st = this[animation];
			st.enabled = true;
			st.weight = 1f;
			m_Playing = true;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public void Stop()
		{
			m_Playing = false;
			foreach (AnimationState s in m_States.Values) { s.enabled = false; s.time = 0f; }
		}
		public void Stop(string name)
		{
			AnimationState s = this[name];
			s.enabled = false;
			s.time = 0f;
			bool any = false;
			foreach (AnimationState o in m_States.Values) any |= o.enabled;
			m_Playing = any;
		}
		public void Rewind() { foreach (AnimationState s in m_States.Values) s.time = 0f; }
		public void Sample() { }
		public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; this[newName].length = clip != null ? clip.length : 1f; }
		public int GetClipCount() => m_States.Count;
		public System.Collections.IEnumerator GetEnumerator() => new List<AnimationState>(m_States.Values).GetEnumerator();

		internal void Tick(float dt)
		{
			if (!m_Playing || m_States.Count == 0) return;
			bool any = false;
			foreach (AnimationState s in m_States.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : (s.clip != null ? s.clip.wrapMode : WrapMode.Default);
				if (w == WrapMode.Loop || w == WrapMode.PingPong) { if (s.length > 0f) s.time = Mathf.Repeat(s.time, s.length); }
				else if (w != WrapMode.ClampForever && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) { s.enabled = false; s.time = 0f; }
				any |= s.enabled;
			}
			m_Playing = any;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;
			public float constantMin, constantMax;
			public MinMaxCurve(float constant) { this.constant = constant; constantMin = constantMax = constant; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
		}
		public struct EmissionModule
		{
			internal ParticleSystem m_System;
			public bool enabled { get => m_System.m_EmissionEnabled; set => m_System.m_EmissionEnabled = value; }
			public MinMaxCurve rateOverTime { get => m_System.m_Rate; set => m_System.m_Rate = value; }
			public float rateOverTimeMultiplier { get => m_System.m_Rate.constant; set => m_System.m_Rate = value; }
		}
		public struct MainModule
		{
			internal ParticleSystem m_System;
			public MinMaxCurve startLifetime { get => m_System.startLifetime; set => m_System.startLifetime = value.constant; }
			public MinMaxCurve startSize { get => m_System.startSize; set => m_System.startSize = value.constant; }
			public MinMaxCurve startSpeed { get => m_System.startSpeed; set => m_System.startSpeed = value.constant; }
			public MinMaxCurve startRotation { get => m_System.startRotation; set => m_System.startRotation = value.constant; }
			public MinMaxGradient startColor { get => m_System.startColor; set => m_System.startColor = value.color; }
			public float simulationSpeed { get => m_System.playbackSpeed; set => m_System.playbackSpeed = value; }
			public bool loop { get => m_System.loop; set => m_System.loop = value; }
			public float duration { get => m_System.duration; set => m_System.duration = value; }
			public int maxParticles { get => m_System.maxParticles; set => m_System.maxParticles = value; }
			public bool playOnAwake { get => m_System.playOnAwake; set => m_System.playOnAwake = value; }
		}

		internal bool m_EmissionEnabled = true;
		internal MinMaxCurve m_Rate = new MinMaxCurve(10f);
		bool m_Playing = true, m_Paused;
		int m_Count;
		public float startRotation;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float playbackSpeed = 1f;
		public float emissionRate { get => m_Rate.constant; set => m_Rate = value; }
		public bool loop = true;
		public float duration = 5f;
		public int maxParticles = 1000;
		public bool playOnAwake = true;
		public float time;

		public EmissionModule emission => new EmissionModule { m_System = this };
		public MainModule main => new MainModule { m_System = this };
		public bool enableEmission { get => m_EmissionEnabled; set => m_EmissionEnabled = value; }
		public int particleCount => m_Count;
		public bool isPlaying => m_Playing && !m_Paused;
		public bool isPaused => m_Paused;
		public bool isStopped => !m_Playing && !m_Paused;
		public bool isEmitting => m_Playing && !m_Paused && m_EmissionEnabled;
		public void Emit(int count) => m_Count = Math.Min(maxParticles, m_Count + Math.Max(0, count));
		public void Play() => Play(true);
		public void Play(bool withChildren) { m_Playing = true; m_Paused = false; if (withChildren) foreach (ParticleSystem c in Children()) { c.m_Playing = true; c.m_Paused = false; } }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; if (withChildren) foreach (ParticleSystem c in Children()) c.Stop(false); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) Clear(withChildren); }
		public void Pause() => Pause(true);
		public void Pause(bool withChildren) { if (m_Playing) m_Paused = true; if (withChildren) foreach (ParticleSystem c in Children()) if (c.m_Playing) c.m_Paused = true; }
		public void Clear() => Clear(true);
		public void Clear(bool withChildren) { m_Count = 0; if (withChildren) foreach (ParticleSystem c in Children()) c.m_Count = 0; }
		public bool IsAlive() => m_Playing || m_Count > 0;
		public bool IsAlive(bool withChildren) => IsAlive();
		public void Simulate(float t) { }
		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) yield return p;
		}
	}

	public class Renderer : Component
	{
		[NonSerialized] internal bool m_Enabled = true;
		Material[] m_SharedMaterials = new Material[0];
		[NonSerialized] bool m_Instanced;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool receiveShadows = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
		public Material sharedMaterial
		{
			get => m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null;
			set { if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1]; m_SharedMaterials[0] = value; m_Instanced = false; }
		}
		public Material[] sharedMaterials { get => (Material[])m_SharedMaterials.Clone(); set { m_SharedMaterials = (Material[])(value ?? new Material[0]).Clone(); m_Instanced = false; } }
		// .material gives this renderer its own copy on first use, as in Unity.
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
		public Material[] materials
		{
			get { Instance(); return (Material[])m_SharedMaterials.Clone(); }
			set => sharedMaterials = value;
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
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform rootBone; public Transform[] bones = new Transform[0]; }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX; public bool flipY; }
	public class LineRenderer : Renderer
	{
		public int positionCount;
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		List<Vector3> m_Positions = new List<Vector3>();
		public void SetPosition(int index, Vector3 position) { while (m_Positions.Count <= index) m_Positions.Add(Vector3.zero); m_Positions[index] = position; }
		public Vector3 GetPosition(int index) => index < m_Positions.Count ? m_Positions[index] : Vector3.zero;
		public void SetPositions(Vector3[] positions) { m_Positions.Clear(); m_Positions.AddRange(positions); positionCount = positions.Length; }
	}
	public class TrailRenderer : Renderer { public float time = 5f; public void Clear() { } }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
		public static int PropertyToID(string name) => Animator.StringToHash(name);
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		HashSet<string> m_Keywords = new HashSet<string>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Keywords = new HashSet<string>(source.m_Keywords);
		}
		internal override Object CloneAsset() => new Material(this);
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetVector("_MainTex_ST_Offset"); set => SetVector("_MainTex_ST_Offset", value); }
		public Vector2 mainTextureScale { get => m_Vectors.TryGetValue("_MainTex_ST_Scale", out Vector4 v) ? (Vector2)v : Vector2.one; set => SetVector("_MainTex_ST_Scale", value); }
		public void SetColor(string name, Color value) => m_Colors[name] = value;
		public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : (name == "_Color" ? Color.white : Color.clear);
		public void SetFloat(string name, float value) => m_Floats[name] = value;
		public float GetFloat(string name) => m_Floats.TryGetValue(name, out float v) ? v : 0f;
		public void SetInt(string name, int value) => m_Floats[name] = value;
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetVector(string name, Vector4 value) => m_Vectors[name] = value;
		public Vector4 GetVector(string name) => m_Vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero;
		public void SetTexture(string name, Texture value) => m_Textures[name] = value;
		public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out Texture t) ? t : null;
		public bool HasProperty(string name) => m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name) || m_Vectors.ContainsKey(name) || m_Textures.ContainsKey(name);
		public void EnableKeyword(string keyword) => m_Keywords.Add(keyword);
		public void DisableKeyword(string keyword) => m_Keywords.Remove(keyword);
		public bool IsKeywordEnabled(string keyword) => m_Keywords.Contains(keyword);
		public void CopyPropertiesFromMaterial(Material mat)
		{
			m_Colors = new Dictionary<string, Color>(mat.m_Colors);
			m_Floats = new Dictionary<string, float>(mat.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(mat.m_Vectors);
			m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount => vertices.Length;
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = default; return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
	}

	public sealed class RenderSettings : Object
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientSkyColor = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientEquatorColor = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Color ambientGroundColor = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float ambientIntensity = 1f;
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static float reflectionIntensity = 1f;
		public static Material skybox;
		public static Light sun;
		internal static void ResetState()
		{
			ambientLight = ambientSkyColor = ambientEquatorColor = ambientGroundColor = new Color(0.2f, 0.2f, 0.2f, 1f);
			ambientIntensity = 1f; fog = false; fogColor = Color.gray; fogDensity = 0.01f; fogMode = FogMode.ExponentialSquared;
			fogStartDistance = 0f; fogEndDistance = 300f; reflectionIntensity = 1f; skybox = null; sun = null;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public bool detectCollisions = true;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public Vector3 centerOfMass;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		static Vector3 Delta(Vector3 f, ForceMode mode, float mass)
		{
			switch (mode)
			{
				case ForceMode.Force: return f * Time.fixedDeltaTime / mass;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Delta(force, mode, mass); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Delta(torque, mode, mass); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((dist > 0f ? d / dist : Vector3.up) * explosionForce * falloff, mode);
		}
		public void MovePosition(Vector3 position) => transform.position = position;
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		public bool IsSleeping() => velocity == Vector3.zero && angularVelocity == Vector3.zero;
	}

	public class Collider : Component
	{
		[NonSerialized] internal bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public class PhysicMaterial : Object { public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f; }
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
			}
		}
	}
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f; public float height = 2f; public int direction = 1; }
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }

	public enum ReflectionProbeMode { Baked, Realtime, Custom }
	public class ReflectionProbe : Behaviour
	{
		public float intensity = 1f;
		public ReflectionProbeMode mode;
		public Vector3 size = new Vector3(10f, 10f, 10f);
		public Vector3 center;
		public int RenderProbe() => 0;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public FontStyle fontStyle;
		public Font font;
	}

	public class Font : Object { }
	public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; } }

	public class Skybox : Behaviour { public Material material; }
	public class Projector : Behaviour { public Material material; public float fieldOfView = 30f; public float orthographicSize = 10f; }
	public class LODGroup : Component { public bool enabled = true; public void ForceLOD(int index) { } }

	public struct LayerMask
	{
		int m_Mask;
		static readonly string[] s_Names = new string[32];
		static LayerMask() { s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI"; }
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : "";
		public static int NameToLayer(string layerName) => Array.IndexOf(s_Names, layerName);
		public static void SetLayerName(int layer, string name) => s_Names[layer] = name;
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
