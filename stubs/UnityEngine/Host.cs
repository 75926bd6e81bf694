// Stand-in for the Unity player loop: the host side that only the example and the tests call.
// It registers and loads scenes, steps frames (Start, FixedUpdate with triggers, Update, Invoke,
// coroutines, end-of-frame destruction and scene loads), feeds input and focus, and resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> buildOrder = new List<string>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static bool building;
		static float fixedTime;
		static int frame;

		/// <summary>The scene loaded last.</summary>
		public static string Scene { get; private set; }
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested { get; internal set; }

		public static IReadOnlyDictionary<string, int> Prefs
		{
			get { return PlayerPrefs.values; }
		}

		public static void Register(string scene, Action build)
		{
			builders[scene] = build;
			buildOrder.Add(scene);
		}

		/// <summary>A prefab: an object outside every scene, which only Instantiate brings in.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void Load(string scene)
		{
			RequestLoad(scene);
			EndOfFrame();
		}

		internal static void RequestLoad(string scene)
		{
			pendingScene = scene;
		}

		/// <summary>Advances the given seconds of game time at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			// Unlike the Unity player, each frame here is exactly 1/60 s whatever the wall clock
			// does: 0.5 seconds runs 30 frames.
			for (int i = 0; i < Mathf.RoundToInt(seconds * 60f) && !QuitRequested; i++)
				Frame(1f / 60f);
		}

		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
			Frame(1f / 60f);
			Input.keys.Clear();
		}

		public static void Touch()
		{
			Input.touchCount = 1;
			Frame(1f / 60f);
			Input.touchCount = 0;
		}

		public static void Focus(bool focus)
		{
			foreach (Behaviour b in Live<Behaviour>())
				Call(b, "OnApplicationFocus", focus);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				MarkDestroyed(go);
			builders.Clear();
			buildOrder.Clear();
			doomed.Clear();
			invokes.Clear();
			coroutines.Clear();
			pendingScene = null;
			Scene = null;
			fixedTime = 0f;
			frame = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			PlayerPrefs.values.Clear();
			Input.keys.Clear();
			Input.touchCount = 0;
			Log.Clear();
			Errors.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
			Physics.overlaps.Clear();
			AndroidJNI.handles.Clear();
			NativeSdk.Reset();
			UnityEngine.Random.generator = new System.Random(1);
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Live<Behaviour>())
				if (b.awoken && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour b in Live<Behaviour>())
					if (b.started && b.gameObject.activeInHierarchy)
						Call(b, "FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = seconds * Time.timeScale;
			foreach (Behaviour b in Live<Behaviour>())
				if (b.started && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (Invocation i in invokes.ToArray())
				if (Time.time >= i.time && invokes.Remove(i) && i.owner)
					Call(i.owner, i.method, null, true);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.owner && c.owner.gameObject.activeInHierarchy && frame >= c.wakeFrame && Time.time >= c.wakeTime)
					Step(c);
			coroutines.RemoveAll(c => c.done || !c.owner);
			EndOfFrame();
		}

		/// <summary>The components of type T on the active objects of the loaded scenes, in creation order.</summary>
		internal static List<T> Live<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T item)
							found.Add(item);
			return found;
		}

		/// <summary>The active objects of the loaded scenes, each root followed by its children.</summary>
		public static List<GameObject> Objects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.transform.parent == null && go.inScene)
					found.AddRange(go.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
			return found;
		}

		public static string PathOf(GameObject go)
		{
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		internal static void Awaken(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		internal static bool Message(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour)
					received |= Call(c, method, value);
			return received;
		}

		/// <summary>Calls a script method by name, private ones too, as the engine does; an exception is logged, not thrown.</summary>
		internal static bool Call(Component target, string name, object value = null, bool mustExist = false)
		{
			string key = target.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
							method = m;
				methods[key] = method;
			}
			if (method == null)
			{
				if (mustExist)
					Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return false;
			}
			object[] args = null;
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				if (value != null && !type.IsInstanceOfType(value) && value is IConvertible)
					value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				args = new object[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
			}
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner)
					c.done = true;
		}

		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext())
				{
					c.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				WaitForSeconds wait = top.Current as WaitForSeconds;
				// Any other yielded value, such as WaitForEndOfFrame, WaitForFixedUpdate or a
				// Coroutine, resumes after Update in the next frame. Unity instead resumes these
				// at the end of the frame, after FixedUpdate, or when that coroutine ends.
				c.wakeFrame = frame + 1;
				c.wakeTime = Time.time + (wait == null ? 0f : wait.seconds);
				return;
			}
			c.done = true;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null))
				doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
				if (Time.time >= entry.Value)
				{
					doomed.Remove(entry);
					DestroyNow(entry.Key);
				}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadNow(scene);
			}
		}

		static void DestroyNow(Object obj)
		{
			// Destroying a Transform is silently ignored here, whereas Unity refuses it with a
			// logged error.
			if (obj is Transform || obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				go.transform.SetParent(null, false);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else
				obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				MarkDestroyed(child.gameObject);
		}

		static void LoadNow(string scene)
		{
			if (!builders.TryGetValue(scene, out Action build))
			{
				Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.asset && !go.destroyed)
					DestroyNow(go);
			Scene = scene;
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Awaken(go);
			foreach (Behaviour b in Live<Behaviour>())
				Call(b, "OnLevelWasLoaded", buildOrder.IndexOf(scene));
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}
	}
}
