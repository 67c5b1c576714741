// Stand-in for the Unity 4 engine, continued: legacy animations, animators, audio (no sound is made: each clip
// that starts prints a line and runs for its length) and the value types and math that the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	//------------------------------------------------------------------
	// Animation
	//------------------------------------------------------------------
	public sealed class AnimationClip : Object
	{
		public float length = 1f; // settable: stand-in's own
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> aStates = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { return aStates.Find(s => s.name == name); } }
		public bool isPlaying { get { return aStates.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			aStates.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string animation)
		{
			AnimationState oState = this[animation];
			if (oState == null)
				return false;
			Stop();
			oState.enabled = true;
			World.Say("animation: " + name + " plays " + animation);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in aStates)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return aStates.GetEnumerator();
		}

		internal override void TurnOn()
		{
			base.TurnOn();
			if (playAutomatically)
				Play();
		}

		internal override void Advance(float fDelta)
		{
			foreach (AnimationState s in aStates)
			{
				if (!s.enabled)
					continue;
				s.time += fDelta * s.speed;
				if (s.length <= s.time)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}

	//------------------------------------------------------------------
	// Animator: parameters, and for each layer a state and its normalized time
	//------------------------------------------------------------------
	public struct AnimatorStateInfo
	{
		/// <summary>
		/// Carries only a hash and a time, unlike Unity's, which also offers length, loop and
		/// IsName.
		/// </summary>
		internal int iHash;
		internal float fTime;

		public int nameHash { get { return iHash; } }
		public float normalizedTime { get { return fTime; } }
	}

	sealed class Trigger
	{
		internal int iFrame;

		public override string ToString()
		{
			return "trigger";
		}
	}

	public sealed class Animator : Behaviour
	{
		const string IDLE = "Base Layer.Idle";
		readonly Dictionary<string, object> aParameters = new Dictionary<string, object>();
		readonly string[] aStates = { IDLE, IDLE, IDLE, IDLE };
		readonly float[] aTimes = new float[4];

		public float speed = 1f;

		// Stand-in's own: the parameters that are set, a set trigger reading "trigger".
		public IEnumerable<KeyValuePair<string, object>> parameterValues { get { return aParameters; } }

		public static int StringToHash(string name)
		{
			// Starts from 17 and multiplies by 31 before adding each char, wrapping on overflow.
			// Unity's hash is computed differently, so these values match only other values from
			// this method.
			int iHash = 17;
			foreach (char c in name)
				iHash = iHash * 31 + c;
			return iHash;
		}

		public void SetBool(string name, bool value) { aParameters[name] = value; }
		public void SetInteger(string name, int value) { aParameters[name] = value; }
		public void SetFloat(string name, float value) { aParameters[name] = value; }
		public void SetTrigger(string name) { if (!(Get(name) is Trigger)) aParameters[name] = new Trigger { iFrame = World.iFrame }; }
		public void ResetTrigger(string name) { aParameters.Remove(name); }
		public bool GetBool(string name) { return Get(name) is bool && (bool)Get(name); }
		public int GetInteger(string name) { return Get(name) is int ? (int)Get(name) : 0; }
		public float GetFloat(string name) { return Get(name) is float ? (float)Get(name) : 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { } // no renderer: a layer's weight changes nothing here

		object Get(string name)
		{
			object o;
			aParameters.TryGetValue(name, out o);
			return o;
		}

		public void Play(string stateName, int layer = 0)
		{
			aStates[layer] = stateName;
			aTimes[layer] = 0f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { iHash = StringToHash(aStates[layerIndex]), fTime = aTimes[layerIndex] };
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			// Always an empty info with hash 0 and time 0, unlike Unity, which describes the state
			// being entered while a transition runs.
			return new AnimatorStateInfo();
		}

		// A trigger set in an earlier frame is taken by the advance and puts layer 0 in a one-second state named after it.
		internal override void Advance(float fDelta)
		{
			if (speed <= 0f)
				return;
			for (int i = 0; i < aTimes.Length; i++)
				aTimes[i] += fDelta * speed;
			if (aStates[0] != IDLE && aStates[0].StartsWith("Base Layer.") && 1f <= aTimes[0])
				Play(IDLE);
			foreach (KeyValuePair<string, object> p in aParameters)
			{
				Trigger t = p.Value as Trigger;
				if (t != null && t.iFrame < World.iFrame)
				{
					aParameters.Remove(p.Key);
					Play("Base Layer." + p.Key);
					break;
				}
			}
		}
	}

	//------------------------------------------------------------------
	// Audio
	//------------------------------------------------------------------
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool bPlaying, bPaused;
		public AudioClip clip;
		public float time;

		public bool isPlaying { get { return bPlaying; } }

		public void Play()
		{
			if (clip == null)
				return;
			if (!bPaused)
				time = 0f;
			bPaused = false;
			bPlaying = true;
			World.Say("sound: " + name + " plays " + clip.name);
		}

		public void Pause()
		{
			bPaused = bPlaying;
			bPlaying = false;
		}

		public void Stop()
		{
			bPlaying = bPaused = false;
			time = 0f;
		}

		internal override void Advance(float fDelta)
		{
			if (!bPlaying)
				return;
			time += fDelta;
			if (clip.length <= time)
				Stop();
		}
	}

	//------------------------------------------------------------------
	// Values and math
	//------------------------------------------------------------------
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f)
		{
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m == 0f ? zero : this / m; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString()
		{
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size / 2f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static readonly System.Random oRandom = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : oRandom.Next(min, max);
		}
	}
}
