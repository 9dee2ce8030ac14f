// Stand-in for Unity's UnityEngine.EventSystems (EventSystem, PhysicsRaycaster, EventTrigger), not Unity itself.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	/// <summary>
	/// Empty here, while Unity's PointerEventData carries the pointer position, button, press and
	/// hover targets; every event sent below gets a fresh empty one.
	/// </summary>
	public class PointerEventData : BaseEventData
	{
	}

	public enum EventTriggerType
	{
		PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4
	}

	public class EventSystem : MonoBehaviour
	{
		static EventSystem s_Current;
		// set by the host: the pointer is over UI
		public static bool PointerOverGui;
		public static EventSystem current => s_Current;
		/// <summary>
		/// Returns only the flag the host sets, while Unity's asks the current input module whether
		/// the last pointer event found an object under the pointer.
		/// </summary>
		public bool IsPointerOverGameObject() => PointerOverGui;
		void OnEnable() { s_Current = this; }
		void OnDisable() { if (s_Current == this) s_Current = null; }

		GameObject m_Over;
		readonly GameObject[] m_Pressed = new GameObject[3];

		// as the standalone input module: enter and exit, down, up and click to the 3D object under the pointer
		void Update()
		{
			GameObject over = PointerOverGui ? null : Raycast();
			List<GameObject> was = Chain(m_Over), now = Chain(over);
			m_Over = over;
			foreach (GameObject g in was) if (!now.Contains(g)) Send(g, EventTriggerType.PointerExit);
			foreach (GameObject g in now) if (!was.Contains(g)) Send(g, EventTriggerType.PointerEnter);
			for (int b = 0; b < m_Pressed.Length; b++)
			{
				if (Input.GetMouseButtonDown(b))
				{
					m_Pressed[b] = Handler(now);
					Send(m_Pressed[b], EventTriggerType.PointerDown);
				}
				if (Input.GetMouseButtonUp(b))
				{
					GameObject pressed = m_Pressed[b];
					m_Pressed[b] = null;
					Send(pressed, EventTriggerType.PointerUp);
					if (pressed != null && pressed == Handler(now)) Send(pressed, EventTriggerType.PointerClick);
				}
			}
		}

		// the nearest hit of the enabled cameras' physics raycasters
		static GameObject Raycast()
		{
			GameObject best = null;
			float nearest = float.MaxValue;
			foreach (Object o in Engine.Find(typeof(PhysicsRaycaster), false))
			{
				PhysicsRaycaster r = (PhysicsRaycaster)o;
				Camera cam = r.GetComponent<Camera>();
				if (!r.enabled || cam == null || !cam.enabled) continue;
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, cam.farClipPlane, cam.cullingMask & r.eventMask) && (hit.point - ray.origin).magnitude < nearest)
				{
					nearest = (hit.point - ray.origin).magnitude;
					best = hit.collider.gameObject;
				}
			}
			return best;
		}

		static List<GameObject> Chain(GameObject g)
		{
			List<GameObject> l = new List<GameObject>();
			for (Transform t = g != null ? g.transform : null; t != null; t = t.parent) l.Add(t.gameObject);
			return l;
		}

		static GameObject Handler(List<GameObject> chain) => chain.Find(g => g.GetComponent<EventTrigger>() != null);

		static void Send(GameObject g, EventTriggerType id)
		{
			EventTrigger t = g != null ? g.GetComponent<EventTrigger>() : null;
			if (t != null) t.Execute(id, new PointerEventData());
		}
	}

	// on a camera: the pointer's 3D objects on its culling mask's and this mask's layers
	public class PhysicsRaycaster : MonoBehaviour
	{
		[SerializeField] LayerMask m_EventMask = -1;
		public LayerMask eventMask { get => m_EventMask; set => m_EventMask = value; }
	}

	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates;
		public List<Entry> triggers => m_Delegates ?? (m_Delegates = new List<Entry>());

		internal void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry e in triggers.ToArray())
				if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
		}
		public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
		public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
		public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
	}
}
