// Stand-in for the Unity engine (not the engine itself): the legacy Animation component. A clip's
// curves move the local position axes of the animation's own transform or of its children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode {Default, Once, Loop}

	public class AnimationCurve
	{
		float timeStart, valueStart, timeEnd, valueEnd;

		public static AnimationCurve Linear (float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve {timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd};
		}

		internal float length {get {return timeEnd;}}

		public float Evaluate (float time)
		{
			return valueStart + (valueEnd - valueStart) * Mathf.InverseLerp(timeStart, timeEnd, time);
		}
	}

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		List<Tuple<string, string, AnimationCurve>> curves = new List<Tuple<string, string, AnimationCurve>>();

		public float length
		{
			get
			{
				float end = 0;
				foreach (var c in curves) end = Math.Max(end, c.Item3.length);
				return end;
			}
		}

		/// <summary>
		/// Binds a curve to "localPosition.x", ".y" or ".z" of the transform at that path.
		/// </summary>
		public void SetCurve (string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.Add(Tuple.Create(relativePath, propertyName, curve));
		}

		internal void Sample (Transform root, float time)
		{
			foreach (var c in curves)
			{
				var t = c.Item1 == "" ? root : root.Find(c.Item1);
				var p = t.localPosition;
				var v = c.Item3.Evaluate(time);
				if (c.Item2.EndsWith("x")) p.x = v;
				else if (c.Item2.EndsWith("y")) p.y = v;
				else p.z = v;
				t.localPosition = p;
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		internal AnimationClip clip;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		string first;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this [string name] {get {return states[name];}}

		/// <summary>
		/// The first clip added is the default one.
		/// </summary>
		public void AddClip (AnimationClip clip, string newName)
		{
			if (first == null) first = newName;
			states[newName] = new AnimationState {clip = clip};
		}

		public void Play () {if (first != null) Play(first);}

		/// <summary>
		/// Makes that clip the one playing; one that was not playing starts from its beginning.
		/// </summary>
		public void Play (string animation)
		{
			var state = states[animation];
			foreach (var s in states.Values) if (s != state) s.playing = false;
			if (!state.playing) state.time = 0;
			state.playing = true;
		}

		public void CrossFade (string animation) {Play(animation);}

		public bool IsPlaying (string name) {return states[name].playing;}

		public void Rewind ()
		{
			foreach (var s in states.Values)
			{
				s.time = 0;
				s.clip.Sample(transform, 0);
			}
		}

		internal void Advance (float deltaTime)
		{
			foreach (var s in states.Values)
			{
				if (!s.playing) continue;
				var length = s.clip.length;
				s.time += deltaTime * s.speed;
				if (s.clip.wrapMode == WrapMode.Loop) s.time = length > 0 ? s.time % length : 0;
				else if (s.time >= length)
				{
					s.time = length;
					s.playing = false;
				}
				s.clip.Sample(transform, s.time);
			}
		}

		internal override Component Clone ()
		{
			var copy = (Animation)MemberwiseClone();
			copy.states = new Dictionary<string, AnimationState>();
			foreach (var pair in states) copy.states[pair.Key] = new AnimationState {clip = pair.Value.clip, speed = pair.Value.speed, time = pair.Value.time, playing = pair.Value.playing};
			return copy;
		}
	}
}
