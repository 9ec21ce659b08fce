// Stand-in for the Unity engine: scene objects, components and the messages the scripts receive. No rendering, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		public virtual string name { get; set; }

		internal virtual bool gone { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.gone, bNull = (object)b == null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Only a GameObject can be copied here; a component throws InvalidCastException. Unity
		/// instead clones the component's object and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.components.Clear();
			var copies = new Dictionary<object, object> { { source, copy } };
			foreach (Component c in source.components) {
				Component n = c.Clone();
				n.gameObject = copy;
				n.awoken = n.started = false;
				copy.components.Add(n);
				copies[c] = n;
			}
			foreach (Component n in copy.components)
				for (Type t = n.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(n);
						if (value is Object && copies.ContainsKey(value))
							f.SetValue(n, copies[value]);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.WakeAll();
			return copy;
		}

		/// <summary>
		/// Passing a component throws InvalidCastException here, unlike Unity, where Destroy
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			if (go.inScene && !go.dying) {
				go.dying = true;
				Engine.StopCoroutines(go);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> live = Engine.Objects;
			if (type == typeof(GameObject))
				return live.ToArray();
			return live.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();
		internal bool active = true, inScene, kept, dying;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		internal bool live { get { return inScene && active && !dying; } }

		/// <summary>
		/// Deactivating only stops coroutines and sends no OnDisable, unlike Unity, which calls
		/// OnDisable on each enabled behaviour.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (!value)
				Engine.StopCoroutines(this);
			else if (!Engine.loading)
				WakeAll();
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (live && !Engine.loading)
				Wake(c);
			return c;
		}

		internal void WakeAll()
		{
			foreach (Component c in components.ToArray())
				if (live)
					Wake(c);
		}

		static void Wake(Component c)
		{
			if (!c.awoken) {
				c.awoken = true;
				Engine.Send(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled)
				Engine.Send(c, "OnEnable");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool gone { get { return gameObject.gone; } }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			// Turning a behaviour off sends no OnDisable here, unlike Unity.
			set {
				bool wasOn = on;
				on = value;
				if (value && !wasOn && awoken && gameObject.live)
					Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName)
		{
			Engine.Run(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutine(this, methodName);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Rotate(Vector3 eulerAngles)
		{
			rotation = Quaternion.Euler(rotation.eulerAngles + eulerAngles);
		}
	}
}
