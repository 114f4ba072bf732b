// Stand-in for the Unity engine (UnityEngine): a plain replacement of its object model, written so
// that the game's scripts run here. Nothing is rendered; see ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		public static void Destroy(Object o) { if (Alive(o)) Engine.doomed.Add(o); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name = "")
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			Engine.objects.Add(this);
			Engine.version++;
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => !transform.root.gameObject.prefab && !destroyed;

		public void SetActive(bool value)
		{
			active = value;
			Engine.version++;
			if (value) Engine.Wake(this);
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.go = this;
			components.Add(component);
			Engine.version++;
			if (component is MonoBehaviour) Engine.Fill(component);
			Engine.Wake(this);
			return component;
		}
		public Component AddComponent(string className) => AddComponent(Engine.TypeNamed(className));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public Component GetComponent(string className) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == className);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component[] GetComponentsInChildren(Type type) =>
			transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components)
				.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Light light => GetComponent<Light>();
		public Camera camera => GetComponent<Camera>();

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(c, methodName, value);
		}

		/// <summary>
		/// A tag that no object carries gives null here, and FindGameObjectsWithTag an empty array,
		/// unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.Live<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }

		public Rigidbody rigidbody => go.rigidbody;
		public AudioSource audio => go.audio;
		public Renderer renderer => go.renderer;
		public ParticleSystem particleSystem => go.particleSystem;
		public Light light => go.light;
		public Camera camera => go.camera;

		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string className) => go.GetComponent(className);
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);
		public bool CompareTag(string tag) => go.tag == tag;

		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		/// <summary>
		/// The options argument is ignored, and a message nobody receives passes silently, unlike
		/// Unity, which reports an error under RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (var t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Here enabled is a plain field, so changing it runs no code, unlike Unity, where enabling
		/// and disabling call OnEnable and OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awake, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.now + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.now + time, repeatRate));
		/// <summary>
		/// Both overloads return nothing here, unlike Unity, whose StartCoroutine returns a
		/// Coroutine.
		/// </summary>
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
