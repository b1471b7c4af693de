// Stand-in for the Unity engine (not the engine itself): audio clips and sources. Nothing sounds; a
// source keeps its place in samples, which advances while it plays.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples {get; private set;}
		public int channels {get; private set;}
		public int frequency {get; private set;}
		public float length {get {return samples / (float)frequency;}}

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip {name = name, samples = lengthSamples, channels = channels, frequency = frequency};
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true, bypassEffects, ignoreListenerVolume;
		public int priority = 128;
		float level = 1;
		double position;

		public float volume {get {return level;} set {level = Mathf.Clamp01(value);}}
		public bool isPlaying {get; private set;}
		public int timeSamples {get {return (int)position;} set {position = value;}}

		/// <summary>
		/// Restarts a source that plays; a paused one goes on from its place.
		/// </summary>
		public void Play ()
		{
			if (isPlaying) position = 0;
			isPlaying = true;
		}

		public void Pause () {isPlaying = false;}

		public void Stop ()
		{
			isPlaying = false;
			position = 0;
		}

		internal void Advance (float deltaTime)
		{
			if (!isPlaying || clip == null) return;
			position += clip.frequency * (double)deltaTime;
			if (position < clip.samples) return;
			if (loop) position %= clip.samples;
			else Stop();
		}
	}
}
