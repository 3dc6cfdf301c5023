// Not Unity API: the host-facing side of the engine stand-in. The host registers scenes and resources, loads the first scene, runs frames, delivers input and pause/resume, resets all state for tests and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Action<Animator>[]> clips = new Dictionary<string, Action<Animator>[]>();
		static readonly Dictionary<Animator, Queue<Action<Animator>>> playing = new Dictionary<Animator, Queue<Action<Animator>>>();
		static string pendingScene;
		static bool loading;

		internal static bool MakingPrefab;
		internal static Vector3 pointer;
		internal static bool pointerDown;
		internal static bool pointerWasDown;
		internal static KeyCode keyUp;

		/// <summary>The name of the scene loaded last.</summary>
		public static string SceneName { get; private set; }

		// ---------------- host side ----------------

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		public static void RegisterResource(string path, Object asset) { asset.name = asset.name == "" ? path.Substring(path.LastIndexOf('/') + 1) : asset.name; Resources.assets[path] = asset; }

		public static void RegisterSheet(string path, Object[] assets) { Resources.sheets[path] = assets; }

		/// <summary>The events an animation state fires, one a frame once Animator.Play starts it.</summary>
		public static void RegisterAnimation(string state, params Action<Animator>[] events) { clips[state] = events; }

		/// <summary>Builds a prefab: its objects stay outside the scene until Instantiate copies them.</summary>
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			MakingPrefab = true;
			try { return build(); }
			finally { MakingPrefab = false; }
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Loads the scene and runs its first frame, as the screen first shows it.</summary>
		public static void LoadScene(string name)
		{
			if (SwitchScene(name)) Step();
		}

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) Step();
		}

		/// <summary>The key goes up during the next frame.</summary>
		public static void KeyUp(KeyCode key) { keyUp = key; }

		/// <summary>Mouse or touch state read by Input during the next frames.</summary>
		public static void SetPointer(bool down, Vector2 position)
		{
			pointerDown = down;
			pointer = position;
		}

		/// <summary>Delivers an event-system call to every component of the target that handles it.</summary>
		public static void Send<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
		{
			foreach (Component c in target.components.ToArray())
				if (c is T handler && !c.destroyed) call(handler);
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) b.Message("OnApplicationPause", paused);
		}

		/// <summary>Forgets every object, registration, saved value and stand-in record.</summary>
		public static void Reset()
		{
			// The old objects count as destroyed, so references kept in static fields compare equal to null.
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			all.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			later = new List<Action>();
			builders.Clear();
			clips.Clear();
			playing.Clear();
			Resources.assets.Clear();
			Resources.sheets.Clear();
			PlayerPrefs.Reset();
			pendingScene = null;
			SceneName = null;
			loading = false;
			MakingPrefab = false;
			pointerDown = pointerWasDown = false;
			keyUp = KeyCode.None;
			Time.time = 0;
			Time.frameCount = 0;
			SetScreenSize(720, 1280);
			Input.multiTouchEnabled = true;
			NCMB.NCMBStore.Reset();
			Prime31.GoogleIAB.Reset();
			Advertisements.Advertisement.Reset();
			IMobileSdkAdsUnityPlugin.Reset();
			AppsFlyer.Reset();
		}

		/// <summary>Each active object with a Text or image whose position lies on the screen, by path, with its local position, an Image's colour when it isn't white and the scale when it isn't one.</summary>
		public static string PrintScreen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in all.Where(g => g.transform.parent == null).ToArray()) Print(go, go.name, sb);
			return sb.ToString();
		}

		static void Print(GameObject go, string path, StringBuilder sb)
		{
			if (!go.activeSelf) return;
			Graphic graphic = go.GetComponent<Graphic>();
			if (graphic != null && OnScreen(go))
			{
				Vector3 local = go.transform.localPosition;
				sb.Append(path + "  at (" + Mathf.RoundToInt(local.x) + ", " + Mathf.RoundToInt(local.y) + ")");
				if (graphic is Text text) sb.Append("  \"" + text.text.Replace("\n", "") + "\"");
				if (graphic is Image image && image.sprite != null) sb.Append("  [" + image.sprite.name + "]");
				if (graphic is Image && graphic.color != Color.white) sb.Append("  " + graphic.color);
				if (go.transform.localScale != Vector3.one) sb.Append("  scale " + go.transform.localScale);
				Selectable s = go.GetComponent<Selectable>();
				if (s != null && !s.interactable) sb.Append("  (locked)");
				sb.AppendLine();
			}
			foreach (Transform child in go.transform.children.ToArray()) Print(child.gameObject, path + "/" + child.name, sb);
		}

		// ---------------- engine side ----------------

		internal static void Created(GameObject go)
		{
			if (!go.prefab) all.Add(go);
		}

		internal static void Added(Component c)
		{
			if (!loading && c is MonoBehaviour b && c.gameObject.activeInHierarchy && !c.gameObject.prefab) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				b.Message("Awake");
			}
			if (Alive(b)) b.Message("OnEnable");
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		static IEnumerable<GameObject> ActiveTree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					foreach (GameObject g in ActiveTree(child.gameObject)) yield return g;
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject go) { return go.components.OfType<MonoBehaviour>().ToArray(); }

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.prefab || (active && loading)) return;
			foreach (GameObject g in ActiveTree(go).ToArray())
				foreach (MonoBehaviour b in Scripts(g))
				{
					if (active) Wake(b);
					else if (b.awoken)
					{
						StopCoroutines(b);
						b.Message("OnDisable");
					}
				}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return all.ToArray().Where(g => g.activeInHierarchy).SelectMany(Scripts).Where(Alive).ToList();
		}

		static void Step()
		{
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action a in due) a();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b))
				{
					b.started = true;
					b.Message("Start");
				}
			foreach (MonoBehaviour b in live)
				if (Alive(b)) b.Message("Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (Alive(co.owner)) co.Step();
			coroutines.RemoveAll(co => co.done);
			foreach (KeyValuePair<Animator, Queue<Action<Animator>>> anim in playing.ToArray())
				if (anim.Key != null && anim.Key.gameObject.activeInHierarchy && anim.Value.Count > 0) anim.Value.Dequeue()(anim.Key);
			keyUp = KeyCode.None;
			pointerWasDown = pointerDown;
			ProcessDestroys();
			Time.time += Time.deltaTime;
			Time.frameCount++;
			// Input can only reach a new scene after its first frame is on the screen.
			if (pendingScene != null && SwitchScene(pendingScene)) Step();
		}

		internal static void NextFrame(Action action) { later.Add(action); }

		internal static void RequestScene(string name) { pendingScene = name; }

		static bool SwitchScene(string name)
		{
			pendingScene = null;
			if (!builders.TryGetValue(name, out Action build))
			{
				Console.WriteLine("[scene] no builder for " + name + "; staying in " + SceneName);
				return false;
			}
			foreach (GameObject root in all.Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyNow(root);
			SceneName = name;
			Console.WriteLine("[scene] " + name);
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in all.ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour b in Scripts(go))
						if (!b.awoken) Wake(b);
			ProcessDestroys();
			return true;
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null) destroyQueue.Add(obj);
		}

		static void ProcessDestroys()
		{
			Object[] due = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in due) DestroyNow(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (MonoBehaviour b in Scripts(go)) Retire(b, wasActive);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				all.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b) Retire(b, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		static void Retire(MonoBehaviour b, bool wasActive)
		{
			StopCoroutines(b);
			if (!b.awoken) return;
			if (wasActive && b.enabled) b.Message("OnDisable");
			b.Message("OnDestroy");
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.kept = true;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in all.ToArray())
				if (go.activeInHierarchy)
				{
					Component c = go.GetComponent(type);
					if (c != null) return c;
				}
			return null;
		}

		internal static GameObject Find(string path) { return FindAll(path).FirstOrDefault(); }

		/// <summary>Every active object at the path, in hierarchy order: a name alone matches at any depth, a path
		/// starts at a root.</summary>
		public static List<GameObject> FindAll(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in all.ToArray())
				if (go.name == parts[0] && go.activeInHierarchy && (parts.Length == 1 || go.transform.parent == null)) Descend(go.transform, parts, 1, found);
			return found;
		}

		static void Descend(Transform t, string[] parts, int depth, List<GameObject> found)
		{
			if (depth == parts.Length) found.Add(t.gameObject);
			else
				foreach (Transform c in t.children.ToArray())
					if (c.gameObject.activeSelf && c.name == parts[depth]) Descend(c, parts, depth + 1, found);
		}

		/// <summary>Whether the object's position lies on the screen.</summary>
		public static bool OnScreen(GameObject go)
		{
			Vector3 p = go.transform.position;
			return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			co.Step();
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(co => co.owner == (object)owner); }

		internal static void PlayAnimation(Animator animator, string state)
		{
			if (clips.TryGetValue(state, out Action<Animator>[] events)) playing[animator] = new Queue<Action<Animator>>(events);
		}

		// ---------------- Instantiate ----------------

		/// <summary>Copies a prefab tree; component fields that point inside the tree point inside the copy.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object clone = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				clone.destroyed = false;
				return clone;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (!loading && !copy.prefab && copy.activeInHierarchy)
				foreach (GameObject g in ActiveTree(copy).ToArray())
					foreach (MonoBehaviour b in Scripts(g)) Wake(b);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
			go.active = src.activeSelf;
			RectTransform t = (RectTransform)go.transform;
			t.localPosition = src.transform.localPosition;
			t.localScale = src.transform.localScale;
			t.sizeDelta = ((RectTransform)src.transform).sizeDelta;
			if (parent != null) t.AttachTo(parent);
			map[src] = go;
			map[src.transform] = t;
			foreach (Component c in src.components.Skip(1))
			{
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
			if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
