// Stand-in for the Unity engine (not the engine itself): renderers, materials, textures, cameras, GUI
// and the engine's settings, with the members that src/ calls. Nothing is drawn: a camera keeps the
// fog flag and ambient colour it drew with, and GUI keeps what it drew this frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool owned;

		/// <summary>
		/// The first read gives this renderer its own copy; later reads give the same copy.
		/// </summary>
		public Material material
		{
			get
			{
				if (!owned) sharedMaterial = new Material(sharedMaterial);
				owned = true;
				return sharedMaterial;
			}
		}

		internal override Component Clone ()
		{
			var copy = (Renderer)MemberwiseClone();
			copy.owned = false;
			return copy;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material (Shader shader)
		{
			this.shader = shader;
			name = shader ? shader.name : "";
		}

		public Material (Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Texture mainTexture {get {return GetTexture("_MainTex");} set {SetTexture("_MainTex", value);}}

		T Get<T> (string key) {object v; return properties.TryGetValue(key, out v) ? (T)v : default(T);}

		public void SetTextureOffset (string propertyName, Vector2 offset) {properties[propertyName + "_ST"] = offset;}
		public Vector2 GetTextureOffset (string propertyName) {return Get<Vector2>(propertyName + "_ST");}
		public void SetVector (string propertyName, Vector4 vector) {properties[propertyName] = vector;}
		public Vector4 GetVector (string propertyName) {return Get<Vector4>(propertyName);}
		public void SetFloat (string propertyName, float value) {properties[propertyName] = value;}
		public float GetFloat (string propertyName) {return Get<float>(propertyName);}
		public void SetTexture (string propertyName, Texture texture) {properties[propertyName] = texture;}
		public Texture GetTexture (string propertyName) {return Get<Texture>(propertyName);}
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find (string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader)) shaders[name] = shader = new Shader {name = name};
			return shader;
		}
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// How many temporaries are out, for the host to see.
		/// </summary>
		public static int temporaries;
		public int width, height;

		public static RenderTexture GetTemporary (int width, int height, int depthBuffer)
		{
			temporaries++;
			return new RenderTexture {width = width, height = height};
		}

		public static void ReleaseTemporary (RenderTexture temp) {temporaries--;}
	}

	public static class Graphics
	{
		public static void Blit (Texture source, RenderTexture dest) {}
		public static void Blit (Texture source, RenderTexture dest, Material mat) {}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The fog flag and ambient colour of this camera's last draw.
		/// </summary>
		public bool drewFog;
		public Color drewAmbient;

		public static Camera main
		{
			get
			{
				foreach (var o in Player.objects)
				{
					var c = o.GetComponent<Camera>();
					if (c && c.enabled && o.tag == "MainCamera" && o.activeInHierarchy) return c;
				}
				return null;
			}
		}
	}

	public class Projector : Behaviour
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color ambientLight;
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel () {return level;}
		public static void SetQualityLevel (int index) {level = index;}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width, height;
		public static bool fullScreen;
		public static Resolution[] resolutions;

		internal static void Reset ()
		{
			width = 1024;
			height = 768;
			fullScreen = false;
			resolutions = new[] {new Resolution {width = 1024, height = 768}};
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level last asked for; scenes are not written, so none loads.
		/// </summary>
		public static string levelAsked;

		public static void LoadLevelAsync (string levelName) {levelAsked = levelName;}
	}

	public static class SystemInfo
	{
		public static string deviceName {get {return Environment.MachineName;}}
	}

	public static class Time
	{
		internal static double now;
		public static float time {get {return (float)now;}}
		public static float deltaTime {get; internal set;}
	}

	public static class Input
	{
		static HashSet<string> released = new HashSet<string>(), next = new HashSet<string>();

		public static bool GetKeyUp (string name) {return released.Contains(name);}

		/// <summary>
		/// The host's key release, seen by GetKeyUp during the next frame.
		/// </summary>
		public static void Release (string name) {lock (next) next.Add(name);}

		internal static void NextFrame ()
		{
			lock (next)
			{
				released = next;
				next = new HashSet<string>();
			}
		}

		internal static void Clear () {lock (next) next.Clear(); released.Clear();}
	}

	public static class Debug
	{
		public static void Log (object message) {Console.WriteLine(message);}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>
		/// What the controls drew this frame, for the host to show.
		/// </summary>
		public static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();
		internal static Vector2? click;

		/// <summary>
		/// The host's pointer click at a screen point, seen by the next frame's controls.
		/// </summary>
		public static void Click (float x, float y) {click = new Vector2(x, y);}

		internal static void Clear () {drawn.Clear(); color = Color.white;}

		static bool Clicked (Rect position) {return click.HasValue && position.Contains(click.Value);}

		public static void Label (Rect position, string text) {drawn.Add(new KeyValuePair<Rect, string>(position, text));}

		public static bool Toggle (Rect position, bool value, string text)
		{
			if (Clicked(position)) value = !value;
			Label(position, (value ? "[x]" : "[ ]") + text);
			return value;
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue)
		{
			if (Clicked(position)) value = leftValue + (click.Value.x - position.x) / position.width * (rightValue - leftValue);
			Label(position, value.ToString("0.###"));
			return value;
		}
	}
}
