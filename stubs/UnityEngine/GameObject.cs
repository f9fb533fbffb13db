// Stand-in for the Unity engine (not Unity's code): GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool inScene;
		internal bool keptOnLoad;
		Transform transformValue;

		/// <summary>
		/// Any string is accepted here, while in Unity assigning a tag that is not defined in the
		/// tag manager throws.
		/// </summary>
		public string tag = "Untagged";

		/// <summary>Makes an object in the scene; pass typeof(RectTransform) for a UI object, and other
		/// component types to add them.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = components.Contains(typeof(RectTransform));
			transformValue = rect ? new RectTransform() : new Transform();
			transformValue.owner = this;
			this.components.Add(transformValue);
			Engine.Register(this);
			foreach (Type t in components)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public Transform transform { get { return transformValue; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (inScene && activeInHierarchy && !Engine.building) Engine.WakeComponent(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!inScene || was == activeInHierarchy) return;
			if (value) Engine.Wake(this);
			else Engine.Disable(this);
		}

		/// <summary>
		/// The name is compared whole, so a name containing '/' matches only an object with exactly
		/// that name, while Unity reads '/' as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null in this stub, even a tag that was never
			// defined, while Unity throws for an undefined tag.
			return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		/// <summary>Calls the method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
		}

		public void BroadcastMessage(string methodName)
		{
			if (!activeInHierarchy) return;
			SendMessage(methodName);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;
		Vector3 localPos;
		Vector3 localEuler;
		Vector3 scale = new Vector3(1, 1, 1);

		internal Transform() { }

		internal void CopyLocal(Transform t) { localPos = t.localPos; localEuler = t.localEuler; scale = t.scale; }

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				if (parentValue != null) parentValue.children.Remove(this);
				// Local position, rotation and scale are kept, so the object's world pose moves
				// with the new parent, while Unity's parent setter keeps the world pose and
				// rewrites the local values.
				parentValue = value;
				if (value != null) value.children.Add(this);
			}
		}

		internal Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		internal Quaternion localRotation { get { return Quaternion.Euler(localEuler); } }

		/// <summary>Scale is kept but does not carry to children in this stand-in.</summary>
		public Vector3 position
		{
			get { return parentValue == null ? localPos : parentValue.position + parentValue.rotation * localPos; }
			set { localPos = parentValue == null ? value : parentValue.rotation.inverse * (value - parentValue.position); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localEuler = (parentValue == null ? value : parentValue.rotation.inverse * value).eulerAngles; }
		}

		public Vector3 eulerAngles
		{
			get
			{
				if (parentValue == null)
					return new Vector3(Quaternion.WrapDegrees(localEuler.x), Quaternion.WrapDegrees(localEuler.y), Quaternion.WrapDegrees(localEuler.z));
				return rotation.eulerAngles;
			}
			set
			{
				if (parentValue == null) localEuler = value;
				else rotation = Quaternion.Euler(value);
			}
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { LookAt(position + value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude < 1e-10f) return;
			double yaw = Math.Atan2(d.x, d.z);
			double pitch = -Math.Asin(Math.Max(-1f, Math.Min(1f, d.y / d.magnitude)));
			rotation = Quaternion.Euler(Quaternion.Wrap(pitch), Quaternion.Wrap(yaw), 0f);
		}

		/// <summary>Turns by Euler angles about the object's own axes.</summary>
		public void Rotate(Vector3 eulers)
		{
			localEuler = (localRotation * Quaternion.Euler(eulers)).eulerAngles;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public class RectTransform : Transform
	{
		internal RectTransform() { }
	}
}
