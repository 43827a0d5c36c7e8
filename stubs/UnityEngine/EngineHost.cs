// The stand-in engine's own host API (not Unity's): runs frames, calls the MonoBehaviour
// messages, keeps the scene, the registered scene builders and assets, and resets it all.
// Only the start (example/) and the tests call it; the game's code sees Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class PendingInvoke
		{
			public readonly string method;
			public float due;
			public readonly float repeat;
			public PendingInvoke(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
		}

		class PendingDestroy { public Object target; public float due; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		static int? pendingScene;
		internal static int activeScene;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>Forgets every object, asset, scene, input and time, as at a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			assets.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			pendingScene = null;
			activeScene = 0;
			Time.ResetClock();
			Input.ResetState();
			Application.ResetState();
			Screen.width = 1280;
			Screen.height = 720;
			OnReset?.Invoke();
		}

		/// <summary>Other stand-ins clear their own state here.</summary>
		public static event Action OnReset;

		/// <summary>Sets Application.persistentDataPath (the save folder).</summary>
		public static void SetPersistentDataPath(string path) { Application.persistentDataPath = path; }

		/// <summary>Sets Application.dataPath (the folder that holds Resources/).</summary>
		public static void SetDataPath(string path) { Application.dataPath = path; }

		/// <summary>Registers an asset for Resources.Load(path); a GameObject becomes a prefab, out of the scene.</summary>
		public static void RegisterAsset(string path, Object asset)
		{
			if (asset is GameObject go) MakeAsset(go);
			assets[path] = asset;
		}

		/// <summary>Makes a GameObject a prefab (out of the scene) without giving it a path.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.isAsset = true;
			return go;
		}

		internal static Object LoadAsset(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

		/// <summary>Registers the builder that does Unity's part for a scene: it creates the scene's objects.</summary>
		public static void RegisterScene(int buildIndex, string name, Action builder)
		{
			sceneNames[buildIndex] = name;
			sceneBuilders[buildIndex] = builder;
		}

		/// <summary>Loads a registered scene at once, as the player does at launch.</summary>
		public static void StartScene(int buildIndex) { DoLoadScene(buildIndex); }

		internal static void RequestScene(int buildIndex) { pendingScene = buildIndex; }
		internal static int SceneIndex(string name) { return sceneNames.FirstOrDefault(p => p.Value == name).Key; }
		internal static string SceneName(int index) { return sceneNames.TryGetValue(index, out string n) ? n : string.Empty; }

		static void DoLoadScene(int buildIndex)
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.keptOnLoad && !go.isAsset && !go.destroyed) DestroyNow(go);
			activeScene = buildIndex;
			if (sceneBuilders.TryGetValue(buildIndex, out Action builder)) builder();
		}

		/// <summary>Input for the next frame: a key pressed down in it.</summary>
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		/// <summary>Input for the next frames: the mouse position and its left button.</summary>
		public static void SetMouse(Vector3 position, bool buttonHeld) { Input.mousePosition = position; Input.mouseButton = buttonHeld; }
		/// <summary>Input for the next frames: the touches on the screen.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float dt)
		{
			DestroyDue(); // what the host destroyed between frames counts as done in the last frame
			Time.Advance(dt);
			foreach (MonoBehaviour mb in Live().Where(m => !m.started).ToList())
				if (Runs(mb) && !mb.started) { mb.started = true; CallMessage(mb, "Start", false, null); }
			// Rigidbody2D bodies take one step per frame with the frame's scaled deltaTime, and no
			// FixedUpdate message is ever sent. Unity is different: it steps physics on a fixed
			// timestep, which can mean several steps or none in one frame, and it calls
			// FixedUpdate with each step.
			foreach (Rigidbody2D body in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
				body.Step(Time.deltaTime);
			foreach (MonoBehaviour mb in Live().ToList())
				if (Runs(mb) && mb.started) CallMessage(mb, "Update", false, null);
			foreach (MonoBehaviour mb in Live().ToList())
			{
				// a disabled behaviour keeps its coroutines and invokes; an inactive object does not run them
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (PendingInvoke inv in mb.invokes.Where(i => i.due <= Time.time).ToList())
				{
					if (inv.repeat > 0) inv.due += inv.repeat; else mb.invokes.Remove(inv);
					CallMessage(mb, inv.method, false, null);
				}
				foreach (Coroutine c in mb.coroutines.ToList()) if (!mb.destroyed && mb.gameObject.activeInHierarchy) c.Tick();
				mb.coroutines.RemoveAll(c => c.finished || c.stopped);
			}
			foreach (MonoBehaviour mb in Live().ToList())
				if (Runs(mb) && mb.started) CallMessage(mb, "LateUpdate", false, null);
			DestroyDue();
			Input.EndFrame();
			if (pendingScene.HasValue)
			{
				int scene = pendingScene.Value;
				pendingScene = null;
				DoLoadScene(scene);
				// a scene loaded by the game (not the first one) tells every object after its Awake, before its Start
				foreach (MonoBehaviour mb in Live().ToList())
					if (Runs(mb)) CallMessage(mb, "OnLevelWasLoaded", true, scene);
			}
		}

		static void DestroyDue()
		{
			foreach (PendingDestroy pd in destroyQueue.Where(p => p.due <= Time.time).ToList())
			{
				destroyQueue.Remove(pd);
				if (pd.target) DestroyNow(pd.target);
			}
		}

		/// <summary>Runs frames of dt seconds until seconds of scaled or unscaled time have passed.</summary>
		public static void Run(float seconds, float dt = 0.05f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> Live() { return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>(); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.InScene).ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; CallMessage(mb, "Awake", false, null); }
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed) { mb.onEnableCalled = true; CallMessage(mb, "OnEnable", false, null); }
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			CallMessage(mb, "OnDisable", false, null);
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static void Activate(GameObject go)
		{
			if (!go.InScene || !go.activeInHierarchy) return;
			foreach (GameObject g in Subtree(go).ToList())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Awaken(c);
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.InScene || !go.activeInHierarchy) return;
			foreach (GameObject g in Subtree(go).ToList())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					mb.StopAllCoroutines(); // Unity stops coroutines when their object goes inactive
					Disable(mb);
				}
		}

		internal static void ParentChanged(GameObject go, bool wasActive)
		{
			if (go.isAsset) return;
			bool nowAsset = go.transform.root.gameObject.isAsset;
			if (!nowAsset && !wasActive && go.activeInHierarchy) Activate(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.gameObject.InScene || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Awaken(mb); else Disable(mb);
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (!methodCache.TryGetValue(type, out var byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
			string key = name + "/" + args;
			if (byName.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return byName[key] = found;
		}

		/// <summary>Calls a message on a behaviour by name, like Unity; true when it has the method.</summary>
		internal static bool CallMessage(MonoBehaviour mb, string name, bool hasValue, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			object[] args = new object[] { value };
			if (m == null || (!hasValue && m.GetParameters()[0].ParameterType.IsValueType))
			{
				MethodInfo none = FindMethod(mb.GetType(), name, 0);
				if (none != null) { m = none; args = null; }
			}
			if (m == null) return false;
			object result;
			// An exception thrown by a message leaves Frame here with its own stack trace, and the
			// rest of the frame is skipped. Unity instead logs the exception and goes on calling
			// the other behaviours.
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			owner.coroutines.Add(c);
			c.Tick();
			return c;
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj.destroyQueued && t <= 0) return;
			obj.destroyQueued = true;
			destroyQueue.Add(new PendingDestroy { target = obj, due = Time.time + t });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Subtree(go).Reverse().ToList())
				{
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
					{
						if (g.InScene && g.activeInHierarchy) Disable(mb);
						if (mb.awoken && g.InScene) CallMessage(mb, "OnDestroy", false, null);
						mb.destroyed = true;
					}
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in Subtree(go).ToList())
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (c.gameObject.InScene && c.gameObject.activeInHierarchy) Disable(mb);
					if (mb.awoken) CallMessage(mb, "OnDestroy", false, null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- Instantiate: copies a tree, pointing references inside it at the copy ----

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = CopyTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (parent != null) root.transform.SetParent(parent, false);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			root.isAsset = false;
			if (root.InScene) Activate(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform);
			copy.isAsset = true; // no messages until the whole tree is copied
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			foreach (Component c in source.components.Skip(1))
			{
				if (c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.isAsset = false;
				childCopy.transform.parentTransform = ct;
				ct.children.Add(childCopy.transform);
			}
			return copy;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// User fields are copied on Instantiate only when they are public. A private
					// field marked [SerializeField] therefore keeps, in the copy, what the copy's
					// constructor set. Unity copies such fields too.
					if (engineType || f.IsPublic) yield return f;
				}
			}
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			if (source is Behaviour sb) ((Behaviour)target).enabled = sb.enabled;
			foreach (FieldInfo f in SerializedFields(source.GetType()))
				f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || depth > 8) return value;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (type.IsValueType) return value;
			if (type.IsSerializable && !(value is Delegate) && !(value is IDictionary))
			{
				object copy = Activator.CreateInstance(type, true);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			// Dictionaries, delegates and objects of classes without [Serializable] end up shared
			// between the original and the copy here. Unity does not serialize them, so its copy
			// keeps what its own constructor set.
			return value;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool stopped, finished;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		float resumeAt;
		int lastFrame = -1;

		internal Coroutine(IEnumerator routine)
		{
			stack.Push(routine);
		}

		internal void Tick()
		{
			if (stopped || finished || lastFrame == Time.frameCount) return;
			lastFrame = Time.frameCount;
			if (waitingFor is WaitForSeconds && Time.time < resumeAt) return;
			if (waitingFor is Coroutine inner && !(inner.finished || inner.stopped)) return;
			waitingFor = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (top is CustomYieldInstruction wait)
				{
					if (wait.keepWaiting) return;
					stack.Pop();
					continue;
				}
				if (!top.MoveNext()) { stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = current;
				if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			finished = true;
		}
	}
}
