// Stand-in for the engine's MonoBehaviour, coroutines and frame loop (not the engine itself):
// only what the game's scripts call, driven by UnityEngine.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Runtime.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;
		float wait;
		Coroutine waitFor;
		int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Add(routine);
		}

		// Called once a frame after Update: counts the wait down, then runs to the next yield.
		internal void Tick(float dt)
		{
			if (done || Runtime.frameCount < resumeFrame)
				return;
			if (wait > 0 && (wait -= dt) > 1e-5f)
				return;
			if (waitFor != null && !waitFor.done)
				return;
			Step();
		}

		internal void Step()
		{
			wait = 0;
			waitFor = null;
			resumeFrame = Runtime.frameCount + 1;
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack[stack.Count - 1];
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					done = true;
					return;
				}
				if (!more)
				{
					stack.RemoveAt(stack.Count - 1);
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds w:
						wait = w.seconds;
						return;
					case Coroutine c:
						waitFor = c;
						return;
					case IEnumerator nested:
						stack.Add(nested);
						continue;
					default:
						return;
				}
			}
			done = true;
		}
	}

	// The scene's objects and the frame loop the host drives.
	internal static class Runtime
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> hooks = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool building, inFrame;
		internal static string pendingScene;
		internal static int frameCount;

		internal static void Register(GameObject go) => objects.Add(go);
		internal static void Register(MonoBehaviour b) => behaviours.Add(b);

		internal static IEnumerable<GameObject> Objects()
		{
			for (int i = 0; i < objects.Count; i++)
				if (!objects[i].destroyed)
					yield return objects[i];
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			Type type = b.GetType();
			if (!hooks.TryGetValue(type, out var map))
				hooks[type] = map = new Dictionary<string, MethodInfo>();
			if (!map.TryGetValue(method, out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				map[method] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		// Awake (unless a scene is being built) and OnEnable of a behaviour on an active object.
		internal static void Activate(MonoBehaviour b)
		{
			if (building || b.destroyed)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabledField && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.onEnableCalled = true;
				Call(b, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.onEnableCalled)
				return;
			b.onEnableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.gameObject.activeInHierarchy)
				return;
			if (b.enabledField)
				Activate(b);
			else
				Disable(b);
		}

		static List<MonoBehaviour> BehavioursUnder(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
				if (c is MonoBehaviour b)
					list.Add(b);
			foreach (Transform child in go.transform.children)
				if (child.gameObject.activeSelfField)
					list.AddRange(BehavioursUnder(child.gameObject));
			return list;
		}

		internal static void Activated(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in BehavioursUnder(go))
				if (b.gameObject.activeInHierarchy)
					Activate(b);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (MonoBehaviour b in BehavioursUnder(go))
			{
				Disable(b);
				StopCoroutines(b);
			}
		}

		internal static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)b)
					c.done = true;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!(obj is null) && !obj.destroyed && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			if (obj is Transform t)
				obj = t.gameObject;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.transform.LinkParent(null);
				go.transform.destroyed = true;
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.gameObject.activeInHierarchy)
					Disable(b);
				StopCoroutines(b);
				if (b.awoken)
					Call(b, "OnDestroy");
			}
			if (!(c is Transform))
				c.destroyed = true;
		}

		/// <summary>
		/// Reached only when something calls Camera.Render; Unity calls OnPostRender after every
		/// enabled camera renders each frame.
		/// </summary>
		internal static void OnPostRender(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && b.enabledField && b.awoken)
					Call(b, "OnPostRender");
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabledField && b.gameObject.activeInHierarchy;

		/// <summary>
		/// Only Start and Update run in this loop; Unity also calls FixedUpdate, LateUpdate and
		/// other per-frame messages, which this stub never calls.
		/// </summary>
		internal static void Frame(float dt)
		{
			inFrame = true;
			frameCount++;
			Time.deltaTime = Time.smoothDeltaTime = dt;
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			MonoBehaviour[] snapshot = behaviours.ToArray();
			foreach (MonoBehaviour b in snapshot)
				if (b.started && Live(b))
					Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner.destroyed)
					c.Tick(dt);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			EndOfFrame();
			inFrame = false;
		}

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow(name);
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		/// <summary>
		/// Outside a frame the scene loads at once here, and an unregistered name throws; Unity
		/// loads the scene in the next frame and logs an error for a scene missing from the build.
		/// </summary>
		internal static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException($"Scene '{name}' was not registered by the host.");
			if (inFrame)
				pendingScene = name;
			else
				LoadSceneNow(name);
		}

		static void LoadSceneNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad)
					DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy)
					Activate(b);
		}
	}
}
