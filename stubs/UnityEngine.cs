// Stand-in for the Unity 4 engine (namespace UnityEngine), not Unity itself: no renderer, just Unity's objects,
// its order of event functions, scenes, input, orthographic cameras, rays against collider boxes, animation and
// audio, enough for the game's scripts to run. What a player would see or hear prints one line. Members marked
// "stand-in's own" are not Unity's: the start uses them to build scenes, run frames and set the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	//------------------------------------------------------------------
	// The loaded scenes and the frame
	//------------------------------------------------------------------
	internal static class World
	{
		internal static readonly List<GameObject> aObjects = new List<GameObject>();
		internal static readonly List<Component> aComponents = new List<Component>();
		internal static readonly List<Coroutine> aRoutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<string, Action>> aLevels = new List<KeyValuePair<string, Action>>();
		internal static bool bBuilding;
		internal static int iFrame, iLoaded = -1, iPending = -1;

		internal static void Say(string sLine)
		{
			Console.WriteLine(sLine);
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Say("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}

		internal static Object[] Find(Type type, bool bInactiveToo)
		{
			List<Object> aFound = new List<Object>();
			foreach (Component c in aComponents)
				if (type.IsInstanceOfType(c) && (bInactiveToo || c.gameObject.activeInHierarchy))
					aFound.Add(c);
			return aFound.ToArray();
		}

		internal static void Resume(bool bEndOfFrame)
		{
			foreach (Coroutine c in aRoutines.ToArray())
				if (!c.bDone && c.Ready(bEndOfFrame))
					c.Step();
			aRoutines.RemoveAll(c => c.bDone);
		}

		internal static void Load()
		{
			int iLevel = iPending;
			iPending = -1;
			foreach (GameObject go in aObjects.ToArray())
				if (!go.bKept)
					go.Refresh(true);
			aObjects.RemoveAll(go => !go.bKept);
			aComponents.RemoveAll(c => !c.gameObject.bKept);

			iLoaded = iLevel;
			Say("scene: " + aLevels[iLevel].Key);
			int iFirst = aComponents.Count;
			bBuilding = true;
			aLevels[iLevel].Value();
			bBuilding = false;
			foreach (Component c in aComponents.GetRange(iFirst, aComponents.Count - iFirst))
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.bOn && c.gameObject.activeInHierarchy)
					b.TurnOn();
			}
		}
	}

	public static class Application
	{
		public static string persistentDataPath = System.IO.Directory.GetCurrentDirectory(); // settable: stand-in's own

		public static int loadedLevel { get { return World.iLoaded; } }
		public static string loadedLevelName { get { return World.iLoaded < 0 ? "" : World.aLevels[World.iLoaded].Key; } }

		/// <summary>
		/// Always false here, whatever the licence; Unity reports whether the running build has a
		/// Pro licence.
		/// </summary>
		public static bool HasProLicense()
		{
			return false;
		}

		public static void LoadLevel(int index)
		{
			World.iPending = index;
		}

		public static void LoadLevel(string name)
		{
			int iLevel = World.aLevels.FindIndex(l => l.Key == name);
			if (iLevel < 0)
				Debug.Log("Level '" + name + "' is not in the build");
			else
				World.iPending = iLevel;
		}

		// The game ends: each behaviour still on, kept ones too, gets OnDisable.
		public static void Quit()
		{
			foreach (GameObject go in World.aObjects.ToArray())
				go.Refresh(true);
		}

		/// <summary>
		/// Only queues the level as LoadLevel does, and the operation reports done with progress 1
		/// at once and ignores allowSceneActivation; Unity loads the level in the background and
		/// reports real progress.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			LoadLevel(levelName);
			return new AsyncOperation();
		}

		// Stand-in's own: registers a scene; its index is the order of registration.
		public static void AddLevel(string name, Action build)
		{
			World.aLevels.Add(new KeyValuePair<string, Action>(name, build));
		}

		// Stand-in's own: one frame, in Unity's order of event functions.
		public static void RunFrame()
		{
			// Every frame lasts exactly one thirtieth of a second here; in Unity deltaTime is the
			// measured time of the last frame.
			Time.deltaTime = 1f / 30f;
			Time.time += Time.deltaTime;
			World.iFrame++;
			Component[] aNow = World.aComponents.ToArray();
			foreach (Component c in aNow)
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.bOn && !m.bStarted)
				{
					m.bStarted = true;
					m.Call("Start");
				}
			}
			Message(aNow, "Update");
			World.Resume(false);
			foreach (Component c in aNow)
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.bOn)
					b.Advance(Time.deltaTime);
			}
			Message(aNow, "LateUpdate");
			World.Resume(true);
			Input.EndFrame();
			if (World.iPending >= 0)
				World.Load();
		}

		static void Message(Component[] aNow, string sMessage)
		{
			foreach (Component c in aNow)
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.bOn && m.bStarted)
					m.Call(sMessage);
			}
		}
	}

	public sealed class AsyncOperation
	{
		public bool allowSceneActivation = true;
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 800 by 480 screen; in Unity these give the size of the actual display or window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			World.Say("log: " + message);
		}

		/// <summary>
		/// Draws nothing; in Unity the line shows in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			World.Say("movie: " + path);
			return true;
		}
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Social
	{
		/// <summary>
		/// Prints a line and reports success at once; Unity sends the score to the platform's
		/// social service and passes its actual result to the callback.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			World.Say("leaderboard: " + board + " takes " + score);
			if (callback != null)
				callback(true);
		}
	}

	public static class Resources
	{
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return World.Find(type, true);
		}
	}

	//------------------------------------------------------------------
	// Objects, components and behaviours
	//------------------------------------------------------------------
	public class Object
	{
		string sName = "";

		public virtual string name { get { return sName; } set { sName = value; } }

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : target as GameObject;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.bKeep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return World.Find(type, false);
		}

		/// <summary>
		/// Gives only the name; Unity adds the type in parentheses after it.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Ignores the type, so AddComponent adds nothing more; Unity adds the required component
		/// to the object when it is missing.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> aComponents = new List<Component>();
		internal bool bKeep;
		bool bActive = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			World.aObjects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return bActive; } }
		public bool activeInHierarchy { get { return bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool bKept { get { return transform.parent == null ? bKeep : transform.parent.gameObject.bKept; } }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			aComponents.Add(c);
			World.aComponents.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && !World.bBuilding && activeInHierarchy)
				b.TurnOn();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in aComponents)
				if (c is T)
					return c as T;
			return null;
		}

		public void SetActive(bool value)
		{
			if (bActive == value)
				return;
			bActive = value;
			if (!World.bBuilding)
				Refresh(false);
		}

		// Gives this object's behaviours, and its children's, OnEnable or OnDisable where their state changed.
		internal void Refresh(bool bUnload)
		{
			bool bOn = !bUnload && activeInHierarchy;
			foreach (Component c in aComponents.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.bOn != bOn)
				{
					if (bOn)
						b.TurnOn();
					else
						b.TurnOff();
				}
			}
			foreach (Transform t in transform.aChildren.ToArray())
				t.gameObject.Refresh(bUnload);
		}

		/// <summary>
		/// Ignores options: with RequireReceiver Unity logs an error when no component has the
		/// method, while this stub stays silent.
		/// </summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in aComponents.ToArray())
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Call(methodName);
			foreach (Transform t in transform.aChildren.ToArray())
				t.gameObject.BroadcastMessage(methodName, options);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	}

	public class Behaviour : Component
	{
		internal bool bOn;

		internal virtual void TurnOn()
		{
			bOn = true;
		}

		internal virtual void TurnOff()
		{
			bOn = false;
		}

		internal virtual void Advance(float fDelta)
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> aMethods = new Dictionary<string, MethodInfo>();
		internal bool bAwoken, bStarted;

		internal void Call(string sMethod)
		{
			string sKey = GetType().FullName + "." + sMethod;
			MethodInfo m;
			if (!aMethods.TryGetValue(sKey, out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				aMethods[sKey] = m;
			}
			if (m == null)
				return;
			try
			{
				IEnumerator e = m.Invoke(this, null) as IEnumerator;
				if (e != null)
					StartCoroutine(e);
			}
			catch (Exception e)
			{
				World.Report(e);
			}
		}

		internal override void TurnOn()
		{
			base.TurnOn();
			if (!bAwoken)
			{
				bAwoken = true;
				Call("Awake");
			}
			if (bOn)
				Call("OnEnable");
		}

		internal override void TurnOff()
		{
			base.TurnOff();
			Call("OnDisable");
			foreach (Coroutine c in World.aRoutines)
				if (c.oOwner == this)
					c.bDone = true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.bDone = true;
				return c;
			}
			World.aRoutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	//------------------------------------------------------------------
	// Coroutines
	//------------------------------------------------------------------
	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float fSeconds;

		public WaitForSeconds(float seconds)
		{
			fSeconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour oOwner;
		readonly IEnumerator oRoutine;
		internal bool bDone;
		object oWait;
		int iFrame;
		float fUntil;

		internal Coroutine(MonoBehaviour oOwner, IEnumerator oRoutine)
		{
			this.oOwner = oOwner;
			this.oRoutine = oRoutine;
		}

		internal void Step()
		{
			try
			{
				if (!oRoutine.MoveNext())
				{
					bDone = true;
					return;
				}
			}
			catch (Exception e)
			{
				World.Report(e);
				bDone = true;
				return;
			}
			oWait = oRoutine.Current;
			iFrame = World.iFrame;
			if (oWait is WaitForSeconds)
				fUntil = Time.time + ((WaitForSeconds)oWait).fSeconds;
		}

		internal bool Ready(bool bEndOfFrame)
		{
			if (oWait is Coroutine)
				return ((Coroutine)oWait).bDone;
			if (oWait is WaitForEndOfFrame)
				return bEndOfFrame;
			if (bEndOfFrame)
				return false;
			if (oWait is WaitForSeconds)
				return fUntil <= Time.time;
			return iFrame < World.iFrame;
		}
	}

	//------------------------------------------------------------------
	// Space, cameras and rays
	//------------------------------------------------------------------
	public sealed class Transform : Component
	{
		internal readonly List<Transform> aChildren = new List<Transform>();
		Transform oParent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// A plain field that only LookAt sets; in Unity forward is derived from the transform's
		/// rotation.
		/// </summary>
		public Vector3 forward = Vector3.forward;

		public Transform parent
		{
			get { return oParent; }
			set
			{
				Vector3 vWorld = position;
				if (oParent != null)
					oParent.aChildren.Remove(this);
				oParent = value;
				if (oParent != null)
					oParent.aChildren.Add(this);
				position = vWorld;
				if (!World.bBuilding)
					gameObject.Refresh(false);
			}
		}

		public Vector3 position
		{
			// Adds only the parent's position and ignores the parent's scale and rotation, which
			// Unity applies to the local position.
			get { return oParent == null ? localPosition : oParent.position + localPosition; }
			set { localPosition = oParent == null ? value : value - oParent.position; }
		}

		public void LookAt(Vector3 worldPosition)
		{
			forward = (worldPosition - position).normalized;
		}
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera[] allCameras { get { return Array.ConvertAll(Object.FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }

		float fUnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = position - transform.position;
			return new Vector3(v.x / fUnitsPerPixel + Screen.width / 2f, v.y / fUnitsPerPixel + Screen.height / 2f, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3((position.x - Screen.width / 2f) * fUnitsPerPixel, (position.y - Screen.height / 2f) * fUnitsPerPixel, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class Renderer : Component
	{
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest collider box on an active object that a ray along +z passes through.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				Bounds b = c.bounds;
				float fDistance = Math.Max(0f, b.min.z - origin.z);
				if (b.min.x <= origin.x && origin.x <= b.max.x && b.min.y <= origin.y && origin.y <= b.max.y &&
					origin.z <= b.max.z && fDistance <= distance && (hitInfo.collider == null || fDistance < hitInfo.distance))
				{
					hitInfo.collider = c;
					hitInfo.distance = fDistance;
				}
			}
			return hitInfo.collider != null;
		}
	}

	//------------------------------------------------------------------
	// Input
	//------------------------------------------------------------------
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static bool bHeld, bDown, bUp;
		static Vector3 vMouse;
		static Touch[] aTouches = new Touch[0];

		public static Vector3 mousePosition { get { return vMouse; } }
		public static Touch[] touches { get { return aTouches; } }

		/// <summary>
		/// Only button 0 can ever be pressed here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && bHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && bDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && bUp;
		}

		// Stand-in's own: the input of the next frame; the button stays as set, touches last one frame.
		public static void Set(Vector3 mousePosition, bool button, params Touch[] touches)
		{
			bDown = button && !bHeld;
			bUp = !button && bHeld;
			bHeld = button;
			vMouse = mousePosition;
			aTouches = touches;
		}

		internal static void EndFrame()
		{
			bDown = bUp = false;
			aTouches = new Touch[0];
		}
	}
}
