// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour and
// Transform. It is not the engine, only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool mbDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object compares equal to null and is false as a bool, as in the engine.
		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.mbDestroyed; }
		public static bool operator ==(Object a, Object b) { return isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Clones a GameObject with its children and components. A field that points inside the
		/// copied hierarchy points at the copy; arrays are copied, other references are shared.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = cloneTree((GameObject)original, null, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					copyFields(c, (Component)pair.Value, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.awakeTree(copy);
			return copy;
		}

		static GameObject cloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.mbActive = source.mbActive;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.mComponents)
				map[c] = copy.attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.mChildren)
				cloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void copyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			copy.enabled = source.enabled;
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					f.SetValue(copy, remap(f.GetValue(source), map));
			copy.cloned();
		}

		static object remap(object value, Dictionary<object, object> map)
		{
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.mDestroyQueue.Add((GameObject)o); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		internal Type mType;
		public RequireComponent(Type requiredComponent) { mType = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mbActive = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)attach(new Transform());
			Engine.mRoots.Add(this);
		}

		internal Component attach(Component c)
		{
			c.mGameObject = this;
			if (!(c is Transform)) mComponents.Add(c);
			return c;
		}

		/// <summary>Adds the component (and those it requires); Awake runs at once in a live scene.</summary>
		public T AddComponent<T>() where T : Component, new() { return (T)addComponent(typeof(T)); }

		Component addComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (getComponent(r.mType) == null) addComponent(r.mType);
			Component c = attach((Component)Activator.CreateInstance(t));
			if (Engine.isLive(this)) Engine.awake(c);
			return c;
		}

		/// <summary>The first component of type T or derived from it.</summary>
		public T GetComponent<T>() where T : Component { return (T)getComponent(typeof(T)); }

		Component getComponent(Type t) { return mComponents.Find(c => t.IsInstanceOfType(c)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeSelf { get { return mbActive; } }
		public bool activeInHierarchy { get { return mbActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { mbActive = value; }

		/// <summary>An active object of the loaded scene with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects()) if (g.name == name) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mbAwoken, mbStarted;
		public bool enabled = true;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Rigidbody rigidbody { get { return mGameObject.GetComponent<Rigidbody>(); } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }

		/// <summary>The engine's own work for this component each frame (audio, animation, physics).</summary>
		internal virtual void tick(float deltaTime) { }
		/// <summary>Called on a copy made by Instantiate, after its fields were copied.</summary>
		internal virtual void cloned() { }
	}

	public class MonoBehaviour : Component { }

	/// <summary>Plain transform: world position and Euler angles add the parent's; no rotation of axes.</summary>
	public class Transform : Component
	{
		Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
		public Vector3 eulerAngles
		{
			get { return mParent == null ? localEulerAngles : mParent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = mParent == null ? value : value - mParent.eulerAngles; }
		}
		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		/// <summary>Setting the parent keeps the world position, as in the engine.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 worldPosition = position, worldAngles = eulerAngles;
				if (mParent != null) mParent.mChildren.Remove(this);
				else Engine.mRoots.Remove(gameObject);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				else Engine.mRoots.Add(gameObject);
				position = worldPosition;
				eulerAngles = worldAngles;
			}
		}

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public void Translate(Vector3 translation) { localPosition += translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }
	}
}
