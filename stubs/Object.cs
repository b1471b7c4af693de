// Stand-in for the Unity engine (not the engine itself): objects, components and behaviours, with
// only the members that src/ calls. Player.cs runs their messages frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name {get; set;}
		internal bool destroyed;

		public static implicit operator bool (Object o) {return (object)o != null && !o.destroyed;}

		/// <summary>
		/// The argument is cast to GameObject, so passing a component throws InvalidCastException.
		/// Unity instead clones the component's GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original) {return Player.Clone((GameObject)original);}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Player.Clone((GameObject)original, false);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Player.Awaken(copy.transform);
			return copy;
		}

		public static void Destroy (Object obj) {Player.doomed.Add(obj);}
	}

	public class Component : Object
	{
		internal GameObject go;

		public override string name {get {return go.name;} set {go.name = value;}}
		public GameObject gameObject {get {return go;}}
		public Transform transform {get {return go.transform;}}
		public Renderer renderer {get {return GetComponent<Renderer>();}}
		public AudioSource audio {get {return GetComponent<AudioSource>();}}
		public Animation animation {get {return GetComponent<Animation>();}}
		public Camera camera {get {return GetComponent<Camera>();}}

		public Component GetComponent (Type type) {return go.GetComponent(type);}
		public T GetComponent<T> () where T : Component {return go.GetComponent<T>();}
		public void BroadcastMessage (string methodName) {Player.Broadcast(transform, methodName);}

		internal virtual Component Clone () {return (Component)MemberwiseClone();}
	}

	public class Behaviour : Component
	{
		internal bool on = true;

		public bool enabled
		{
			get {return on;}
			set
			{
				if (on == value) return;
				on = value;
				var b = this as MonoBehaviour;
				if (b != null && b.awoken && go.activeInHierarchy) Player.Send(b, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) {return Player.StartCoroutine(this, routine);}
		public void InvokeRepeating (string methodName, float time, float repeatRate) {Player.invokes.Add(new Player.Invoke(this, methodName, Time.now + time, repeatRate));}
		public void CancelInvoke (string methodName) {Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName);}

		/// <summary>
		/// A copy is a new instance, so private fields keep their initialisers; public fields are
		/// copied and pointed at the clones by Player.Clone.
		/// </summary>
		internal override Component Clone ()
		{
			var copy = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
			foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) field.SetValue(copy, field.GetValue(this));
			copy.on = on;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform {get; private set;}
		public Animation animation {get {return GetComponent<Animation>();}}
		public Camera camera {get {return GetComponent<Camera>();}}

		public GameObject (string name)
		{
			this.name = name;
			transform = Add(new Transform());
			Player.objects.Add(this);
		}

		public bool active {get {return self;} set {SetActive(value);}}
		/// <summary>
		/// activeInHierarchy is internal in this stub, while Unity makes it public.
		/// </summary>
		internal bool activeInHierarchy {get {return self && (transform.parentT == null || transform.parentT.go.activeInHierarchy);}}

		public void SetActive (bool value) {Player.Activate(transform, () => self = value);}
		public void SetActiveRecursively (bool value) {Player.Activate(transform, () => {foreach (var t in transform.Tree()) t.go.self = value;});}

		internal T Add<T> (T component) where T : Component
		{
			component.go = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// This stub only appends the component. Unity also adds any components named by
		/// RequireComponent, and on an active object it runs Awake at once.
		/// </summary>
		public T AddComponent<T> () where T : Component {return Add((T)Activator.CreateInstance(typeof(T), true));}
		public T GetComponent<T> () where T : Component {return (T)GetComponent(typeof(T));}
		public Component GetComponent (Type type) {return components.Find(c => type.IsInstanceOfType(c));}

		public void SendMessage (string methodName, object value)
		{
			foreach (var b in components.ToArray())
				if (b is MonoBehaviour) Player.Send((MonoBehaviour)b, methodName, value);
		}

		/// <summary>
		/// Finds an active scene object by name; "A/B" walks children, and a leading "/" starts at a
		/// root object.
		/// </summary>
		public static GameObject Find (string name)
		{
			var root = name.StartsWith("/");
			var parts = name.TrimStart('/').Split('/');
			foreach (var o in Player.objects)
			{
				if (o.name != parts[0] || (root && o.transform.parentT != null)) continue;
				var t = o.transform.Walk(parts, 1);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {public AddComponentMenu (string menuName) {}}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {public RequireComponent (Type requiredComponent) {}}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) {this.seconds = seconds;}
	}

	public class Coroutine {}
}
