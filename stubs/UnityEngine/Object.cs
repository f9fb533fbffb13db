// Stand-in for the Unity engine (not Unity's code): Object, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Destroys a GameObject at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// Only GameObjects are queued, so passing a component or any other Object does nothing
			// in this stub, whereas Unity's Destroy also removes a component from its GameObject.
			if (obj is GameObject) Engine.pendingDestroy.Add((GameObject)obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = Cloner.Clone(source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			if (original is Component) return copy.GetComponent(original.GetType());
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>Called on a copy made by Instantiate, after its references were remapped.</summary>
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && owner.activeInHierarchy && owner.inScene)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			// A name with no matching parameterless method returns null silently here, whereas
			// Unity reports an error when a coroutine cannot be started.
			if (m == null) return null;
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int waitFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Copies a GameObject hierarchy as Unity's Instantiate does: fields are copied, and references
	/// into the copied hierarchy point at the copies.</summary>
	static class Cloner
	{
		public static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				Component c = pair.Value as Component;
				if (c == null || c is Transform) continue;
				Remap(c, map);
				c.OnCloned();
			}
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform);
			if (parent != null) copy.transform.parent = parent;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and unserialized ones included, and
				// leaves lists and other reference objects shared with the source. Unity copies
				// only serialized fields, gives the rest their initial values, and builds new
				// lists for the copy.
				Component cc = (Component)Engine.memberwiseClone.Invoke(c, null);
				cc.owner = copy;
				cc.awoken = cc.started = false;
				cc.destroyed = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object o = value as Object;
					if (!ReferenceEquals(o, null))
					{
						Object mapped;
						if (map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
					}
					else if (value is Array && !(value is string))
					{
						Array a = (Array)((Array)value).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object;
							Object mapped;
							if (!ReferenceEquals(e, null) && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
						}
						f.SetValue(c, a);
					}
				}
			}
		}
	}
}
