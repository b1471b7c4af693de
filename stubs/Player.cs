// Stand-in for the Unity engine (not the engine itself): the host side that runs a scene. It is not
// an engine API: example/ and tests/ build a scene, then call Step for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Player
	{
		internal class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double next;
			internal float rate;
			internal Invoke (MonoBehaviour owner, string method, double next, float rate) {this.owner = owner; this.method = method; this.next = next; this.rate = rate;}
		}

		class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int frame;
			internal double until;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static List<Object> doomed = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static double fixedNow;
		static int frame;

		/// <summary>
		/// Empties the scene and sets time, input, settings and the screen back to their start.
		/// </summary>
		public static void Reset ()
		{
			objects.Clear(); invokes.Clear(); doomed.Clear(); routines.Clear();
			Time.now = fixedNow = Time.deltaTime = frame = 0;
			Input.Clear(); GUI.Clear(); GUI.click = null;
			QualitySettings.SetQualityLevel(0);
			RenderSettings.fog = false;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
			Screen.Reset();
			Application.levelAsked = null;
			RenderTexture.temporaries = 0;
		}

		/// <summary>
		/// Makes the object and its children a template for Instantiate, out of the scene.
		/// </summary>
		public static void Prefab (GameObject go)
		{
			foreach (var t in go.transform.Tree()) objects.Remove(t.go);
		}

		public static void Run (float seconds)
		{
			for (var i = 0; i < Math.Round(seconds / 0.02f); i++) Step(0.02f);
		}

		/// <summary>
		/// Runs one frame in the engine's order.
		/// </summary>
		public static void Step (float deltaTime)
		{
			frame++;
			Input.NextFrame();
			foreach (var o in objects.ToArray()) Awaken(o.transform, false);
			Time.now += deltaTime;
			Time.deltaTime = 0.02f;
			// FixedUpdate catches up on every whole 0.02 step since the last fixed step, with no
			// cap, unlike Unity, which limits one frame's catch-up to Time.maximumDeltaTime.
			for (; fixedNow + 0.02 <= Time.now + 1e-6; fixedNow += 0.02) Each("FixedUpdate");
			Time.deltaTime = deltaTime;
			foreach (var b in Behaviours())
				if (!b.started && b.awoken && Live(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			Each("Update");
			foreach (var i in invokes.ToArray())
				if (i.owner.destroyed) invokes.Remove(i);
				else if (Time.now + 1e-6 >= i.next && invokes.Contains(i))
				{
					i.next += i.rate;
					Send(i.owner, i.method);
				}
			foreach (var r in routines.ToArray())
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy) routines.Remove(r);
				else if (frame > r.frame && Time.now + 1e-6 >= r.until && routines.Contains(r)) Resume(r);
			foreach (var c in Components<Animation>()) if (c.enabled) c.Advance(deltaTime);
			foreach (var c in Components<AudioSource>()) c.Advance(deltaTime);
			Each("LateUpdate");
			foreach (var c in Components<Camera>()) if (c.enabled) Render(c);
			GUI.Clear();
			foreach (var b in Behaviours()) if (b.awoken && Live(b)) Send(b, "OnGUI");
			GUI.click = null;
			// Destroyed objects leave the scene only here, after rendering and OnGUI, unlike
			// Unity, which finishes destruction after the current Update loop and before
			// rendering.
			foreach (var o in doomed) Remove(o);
			doomed.Clear();
		}

		static void Render (Camera camera)
		{
			var own = camera.go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray();
			foreach (var b in own) Send(b, "OnPreRender");
			camera.drewFog = RenderSettings.fog;
			camera.drewAmbient = RenderSettings.ambientLight;
			foreach (var b in own) Send(b, "OnPostRender");
			var source = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
			foreach (var b in own) if (b.enabled) Send(b, "OnRenderImage", source, null);
			RenderTexture.ReleaseTemporary(source);
		}

		static void Remove (Object obj)
		{
			var go = obj as GameObject;
			if (go == null)
			{
				obj.destroyed = true;
				if (obj is Component) ((Component)obj).go.components.Remove((Component)obj);
				return;
			}
			foreach (var t in go.transform.Tree())
			{
				t.go.destroyed = true;
				foreach (var c in t.go.components) c.destroyed = true;
				objects.Remove(t.go);
			}
			if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
		}

		static bool Live (MonoBehaviour b) {return b.enabled && !b.destroyed && b.go.activeInHierarchy;}

		static MonoBehaviour[] Behaviours () {return Components<MonoBehaviour>();}

		static T[] Components<T> () where T : Component
		{
			return objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		static void Each (string message)
		{
			foreach (var b in Behaviours()) if (b.started && Live(b)) Send(b, message);
		}

		/// <summary>
		/// Awake, then OnEnable, for each behaviour not yet awoken whose object is active.
		/// </summary>
		internal static void Awaken (Transform root, bool tree = true)
		{
			foreach (var t in tree ? root.Tree() : new[] {root})
				foreach (var b in t.go.components.OfType<MonoBehaviour>().ToArray())
					if (!b.awoken && b.go.activeInHierarchy && !b.destroyed)
					{
						b.awoken = true;
						Send(b, "Awake");
						if (Live(b)) Send(b, "OnEnable");
					}
		}

		/// <summary>
		/// Calls the method of that name, public or not, if the behaviour has one that takes these
		/// arguments; one that returns IEnumerator runs as a coroutine.
		/// </summary>
		internal static bool Send (MonoBehaviour b, string name, params object[] args)
		{
			var key = b.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (var type = b.GetType(); method == null && type != null; type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return false;
			object result;
			// An exception from the called method reaches the host and ends the frame there,
			// unlike Unity, which logs it and goes on calling the other scripts.
			try {result = method.Invoke(b, args);}
			catch (TargetInvocationException e) {ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw;}
			if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			return true;
		}

		internal static void Broadcast (Transform root, string name)
		{
			foreach (var t in root.Tree())
				if (t.go.activeInHierarchy)
					foreach (var b in t.go.components.OfType<MonoBehaviour>().ToArray()) Send(b, name);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine {owner = owner, body = body};
			routines.Add(r);
			Resume(r);
			return new Coroutine();
		}

		static void Resume (Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.until = wait != null ? Time.now + wait.seconds : 0;
		}

		/// <summary>
		/// Changes activation, then sends OnEnable or OnDisable to awoken behaviours whose
		/// object's state in the hierarchy changed.
		/// </summary>
		internal static void Activate (Transform root, Action change)
		{
			var all = root.Tree().SelectMany(t => t.go.components.OfType<MonoBehaviour>()).ToArray();
			var before = all.Select(b => b.go.activeInHierarchy).ToArray();
			change();
			for (var i = 0; i < all.Length; i++)
				if (all[i].awoken && all[i].enabled && before[i] != all[i].go.activeInHierarchy)
					Send(all[i], before[i] ? "OnDisable" : "OnEnable");
		}

		/// <summary>
		/// Copies the whole hierarchy with every component; public fields that point inside it are
		/// pointed at the copies, and the copies awake before this returns.
		/// </summary>
		internal static GameObject Clone (GameObject original, bool awaken = true)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy(original.transform, null, map);
			// Only public fields of behaviours, and arrays in them, are pointed at the copies,
			// unlike Unity's Instantiate, which also remaps private fields marked SerializeField
			// and serialized lists.
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour)
					foreach (var field in pair.Value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						field.SetValue(pair.Value, Map(field.GetValue(pair.Value), map));
			copy.go.name = original.name + "(Clone)";
			if (awaken) Awaken(copy);
			return copy.go;
		}

		static Transform Copy (Transform t, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(t.go.name) {layer = t.go.layer, tag = t.go.tag, self = t.go.self};
			var copy = go.transform;
			map[t.go] = go;
			map[t] = copy;
			copy.parentT = parent;
			if (parent != null) parent.children.Add(copy);
			copy.localPosition = t.localPosition;
			copy.localRotation = t.localRotation;
			copy.localScale = t.localScale;
			foreach (var c in t.go.components)
				if (c != t) map[c] = go.Add(c.Clone());
			foreach (var child in t.children) Copy(child, copy, map);
			return copy;
		}

		static object Map (object value, Dictionary<object, object> map)
		{
			object mapped;
			var array = value as Array;
			if (array != null)
			{
				array = (Array)array.Clone();
				for (var i = 0; i < array.Length; i++) array.SetValue(Map(array.GetValue(i), map), i);
				return array;
			}
			return value is Object && map.TryGetValue(value, out mapped) ? mapped : value;
		}
	}
}
