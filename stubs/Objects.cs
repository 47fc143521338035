// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): a plain scene graph that keeps the state scripts set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = Engine.Copy(source);
			// The rotation argument is ignored here; Unity applies it to the copy.
			copy.transform.position = position;
			Engine.AwakeAll(copy);
			return original is Component c ? copy.GetComponent(c.GetType()) : copy;
		}

		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null)) Engine.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			inScene = true;
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building) Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

		public Component[] GetComponentsInChildren(Type type) => transform.Walk().SelectMany(t => t.gameObject.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

		public bool CompareTag(string t) => tag == t;

		/// <summary>
		/// This matches the name only, so a path with '/' is compared as a plain name, while
		/// Unity's GameObject.Find follows such paths through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.inScene && !o.destroyed && o.name == name);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectField;
		[NonSerialized] internal bool started;

		public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
		public bool CompareTag(string t) => gameObject.tag == t;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
	}

	/// <summary>Local position and scale with a parent; world values go through the parents.
	/// Rotation is kept as euler angles and not applied to children.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.position + Mul(localPosition, parentField.lossyScale, false); }
			set { localPosition = parentField == null ? value : Mul(value - parentField.position, parentField.lossyScale, true); }
		}

		public Vector3 lossyScale => parentField == null ? localScale : Mul(localScale, parentField.lossyScale, false);

		public Transform parent
		{
			get { return parentField; }
			set
			{
				var world = position;
				var scale = lossyScale;
				parentField?.children.Remove(this);
				parentField = value;
				value?.children.Add(this);
				if (value != null && !value.gameObject.inScene) gameObject.inScene = false;
				localScale = value == null ? scale : Mul(scale, value.lossyScale, true);
				position = world;
			}
		}

		public Transform root => parentField == null ? this : parentField.root;
		/// <summary>
		/// Both are always the world axes, whatever eulerAngles holds; Unity's up and right turn
		/// with the object's rotation.
		/// </summary>
		public Vector3 up => new Vector3(0, 1, 0);
		public Vector3 right => new Vector3(1, 0, 0);

		static Vector3 Mul(Vector3 a, Vector3 s, bool divide) => divide
			? new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z)
			: new Vector3(a.x * s.x, a.y * s.y, a.z * s.z);

		/// <summary>
		/// This looks only at direct children by exact name; Unity's Transform.Find also accepts a
		/// path of child names joined by '/'.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == name);

		/// <summary>
		/// This only adds to the stored angles, which move nothing here; Unity turns the object, by
		/// default about its local axes.
		/// </summary>
		public void Rotate(Vector3 euler) => eulerAngles += euler;

		internal IEnumerable<Transform> Walk() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Walk()));

		public IEnumerator GetEnumerator() => children.Where(c => !c.destroyed).ToList().GetEnumerator();
	}
}
