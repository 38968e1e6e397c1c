// Stand-in for Unity's UnityEngine (the engine is not here and is not rebuilt): the object model
// that the game's scripts use. A pose ignores the parents' scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Only this conversion treats a destroyed object as missing. The == operator is not
		/// overloaded, so comparing a destroyed object with null gives false here, where Unity
		/// gives true.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// Destruction happens at once in this stub, where Unity waits for the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o.destroyed) return;
			Component c = o as Component;
			if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			g.destroyed = true;
			foreach (Component part in g.components) part.destroyed = true;
			Engine.objects.Remove(g);
		}

		/// <summary>
		/// Only a GameObject is accepted in this stub; passing a component throws, where Unity
		/// keeps the component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).keep = true;
		}

		/// <summary>The stand-in copies the name and the pose only.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			GameObject g = original as GameObject;
			if (g != null) { copy.transform.position = g.transform.position; copy.transform.rotation = g.transform.rotation; }
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only Awake is sent, on an object's first activation. Unity also sends OnEnable and
		/// OnDisable, which this stub never calls.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Wake();
		}

		void Wake()
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) m.Wake();
			foreach (Transform child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Wake();
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		Component Add(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => need.type.IsInstanceOfType(c))) Add(need.type);
			Component added = (Component)Activator.CreateInstance(type);
			added.gameObject = this;
			components.Add(added);
			MonoBehaviour script = added as MonoBehaviour;
			if (script != null && activeInHierarchy) script.Wake();
			return added;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>An active object by name, or by a path of names down the hierarchy.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.Matches(names, names.Length - 1));
		}

		bool Matches(string[] names, int i)
		{
			return name == names[i] && (i == 0 || transform.parent != null && transform.parent.gameObject.Matches(names, i - 1));
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		bool awoken;
		internal bool started;

		internal bool Live { get { return !destroyed && gameObject.activeInHierarchy; } }

		internal void Wake()
		{
			if (!awoken) { awoken = true; Send("Awake"); }
		}

		/// <summary>Calls the script's message method of that name, when it has one.</summary>
		internal object Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, Own);
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void StartCoroutine(string methodName, object value) { StartCoroutine((IEnumerator)Send(methodName, value)); }
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(r => r.owner == this); }
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Send(methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
