// A plain stand-in for the engine's API, written for these scripts: the object model
// (Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int lastId;
		readonly int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		/// <summary>
		/// Unity writes the type's full name, such as "UnityEngine.GameObject"; this stub writes
		/// only the short name.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return id; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) {
			if (o)
				Host.destroyQueue.Add(o);
		}

		public static void DestroyImmediate(Object o) {
			if (o)
				o.Remove();
		}

		internal virtual void Remove() { destroyed = true; }

		public static Object FindObjectOfType(Type type) { return Host.Live(type).FirstOrDefault(); }

		// The array is made with the asked element type, so that "as T[]" works.
		public static Object[] FindObjectsOfType(Type type) {
			Object[] found = Host.Live(type).ToArray();
			Array a = Array.CreateInstance(type, found.Length);
			Array.Copy(found, a, found.Length);
			return (Object[])a;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class ExecuteInEditMode : Attribute {
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool isStatic;
		public Transform transform { get; private set; }

		public GameObject() {
			name = "New Game Object";
			Host.scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public GameObject(string name) : this() { this.name = name; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			// Unlike Unity, which calls Awake as the component is added, this stub calls no Awake
			// or OnEnable; the host calls Start in its next frame.
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>
		/// Unity also takes a path with '/' through the hierarchy; here only a whole name is
		/// matched, in the order the objects were made.
		/// </summary>
		public static GameObject Find(string name) { return Host.scene.FirstOrDefault(g => g.name == name); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.scene.FirstOrDefault(g => g.tag == tag); }

		// The children go with it.
		internal override void Remove() {
			if (destroyed)
				return;
			destroyed = true;
			foreach (Transform child in transform)
				child.gameObject.Remove();
			if (transform.parent)
				transform.parent.children.Remove(transform);
			foreach (Component c in components)
				c.destroyed = true;
			Host.scene.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public T[] GetComponents<T>() where T : Component { return gameObject.components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type) { return InChildren(type).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component { return InChildren(typeof(T)).Cast<T>().ToArray(); }

		// Itself first, then the descendants depth first.
		IEnumerable<Component> InChildren(Type type) {
			foreach (Component c in gameObject.components.ToArray())
				if (type.IsInstanceOfType(c))
					yield return c;
			foreach (Transform child in transform)
				foreach (Component c in child.InChildren(type))
					yield return c;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal override void Remove() {
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get {
				if (parentTransform == null)
					return localPosition;
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set {
				if (parentTransform == null)
					localPosition = value;
				else
					localPosition = Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		// Setting it keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				localScale = value == null ? s : Vector3.Divide(s, value.lossyScale);
				rotation = r;
				position = p;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public int GetChildCount() { return children.Count; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void DetachChildren() {
			foreach (Transform child in this)
				child.parent = null;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		// About the local axis.
		public void Rotate(Vector3 axis, float angle) { localRotation = Quaternion.Normalized(localRotation * Quaternion.AngleAxis(angle, axis)); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = Quaternion.Normalized(q * rotation);
		}
	}
}
