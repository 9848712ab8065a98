// The host: plays Unity's part. It reads one command a line, delivers it as Unity's input, physics or
// inspector would, and runs one frame after each; `show` prints the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FarmGame.Host
{
	public class Host
	{
		readonly HashSet<GameObject> dragging = new HashSet<GameObject>();

		/// <summary>Builds the world: registers the scenes, loads "Main" and runs its first frame.</summary>
		public void Start()
		{
			StandInHost.Clear();
			Scenes.Register();
			StandInHost.LoadScene(Scenes.Main);
			StandInHost.Frame();
		}

		/// <summary>Runs commands until `quit` or the end of the input.</summary>
		public void Run(TextReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (!Execute(line)) break;
			}
		}

		/// <summary>Carries out one command and runs a frame; false on quit.</summary>
		public bool Execute(string line)
		{
			string[] words = Words(line);
			if (words.Length == 0) return true;
			string command = words[0].ToLowerInvariant();
			if (command == "quit") return false;
			try
			{
				switch (command)
				{
					case "click": Click(Arg(words, 1)); break;
					case "set": Find<Slider>(Arg(words, 1)).value = Number(Arg(words, 2)); break;
					case "press": Pointer<IPointerDownHandler>(Arg(words, 1), Vector2.zero, (h, e) => h.OnPointerDown(e)); break;
					case "release": Release(Arg(words, 1)); break;
					case "drag": Drag(Arg(words, 1), new Vector2(Number(Arg(words, 2)), Number(Arg(words, 3)))); break;
					case "enter": Meet(Find<Collider>(Arg(words, 1)), Find<Collider>(Arg(words, 2)), true); break;
					case "leave": Meet(Find<Collider>(Arg(words, 1)), Find<Collider>(Arg(words, 2)), false); break;
					case "key": StandInHost.PressKey(Key(Arg(words, 1))); break;
					case "wait": StandInHost.Advance(Number(Arg(words, 1))); break;
					case "show": StandInHost.Print(Show(FindObject(Arg(words, 1)))); break;
					default: throw new HostError("unknown command '" + command + "'");
				}
			}
			catch (HostError e)
			{
				StandInHost.Print("[host] " + e.Message);
			}
			catch (Exception e)
			{
				// As in Unity, an exception in the game's code is logged and the frame goes on.
				Debug.LogException(e);
			}
			StandInHost.Frame();
			return true;
		}

		class HostError : Exception
		{
			public HostError(string message) : base(message) { }
		}

		// Words split at spaces; a word in double quotes may hold spaces (a path such as "TreeSpot [0]").
		static string[] Words(string line)
		{
			var words = new List<string>();
			var word = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in line.Trim())
			{
				if (c == '"') { quoted = !quoted; any = true; }
				else if (c == ' ' && !quoted)
				{
					if (any) words.Add(word.ToString());
					word.Length = 0;
					any = false;
				}
				else { word.Append(c); any = true; }
			}
			if (any) words.Add(word.ToString());
			return words.ToArray();
		}

		static string Arg(string[] words, int i)
		{
			if (i >= words.Length) throw new HostError("'" + words[0] + "' needs more arguments");
			return words[i];
		}

		static float Number(string s)
		{
			float f;
			if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new HostError("not a number: " + s);
			return f;
		}

		static KeyCode Key(string s)
		{
			KeyCode k;
			if (!Enum.TryParse(s, true, out k)) throw new HostError("no key " + s);
			return k;
		}

		/// <summary>An object by path, as GameObject.Find takes it, or an inactive one by its path from a root;
		/// a step NAME#N picks the N-th (from 1) of the same-named objects at that level.</summary>
		public static GameObject FindObject(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go != null) return go;
			var roots = new List<Transform>();
			foreach (GameObject root in StandInHost.RootObjects()) roots.Add(root.transform);
			Transform t = Walk(roots, path.Trim('/').Split('/'), 0);
			if (t == null) throw new HostError("no object at " + path);
			return t.gameObject;
		}

		// The first match of parts[i..] under one of the level's objects with the step's name, or the N-th one's.
		static Transform Walk(IEnumerable level, string[] parts, int i)
		{
			string name = parts[i];
			int n = 0, hash = name.LastIndexOf('#');
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
			foreach (Transform t in level)
			{
				if (t.name != name || --n > 0) continue;
				Transform found = i + 1 < parts.Length ? Walk(t, parts, i + 1) : t;
				if (found != null || n == 0) return found;
			}
			return null;
		}

		static T Find<T>(string path) where T : Component
		{
			T c = FindObject(path).GetComponent<T>();
			if (c == null) throw new HostError("no " + typeof(T).Name + " at " + path);
			return c;
		}

		// As physics: a trigger meeting a collider raises trigger messages, two solid colliders collide.
		static void Meet(Collider a, Collider b, bool enter)
		{
			if (a.isTrigger || b.isTrigger) StandInHost.SendTrigger(a, b, enter);
			else StandInHost.SendCollision(a, b, enter);
		}

		static void Click(string path)
		{
			Button button = Find<Button>(path);
			if (!button.gameObject.activeInHierarchy || !button.interactable || !button.enabled)
			{
				throw new HostError("the Button at " + path + " is not active and interactable");
			}
			button.onClick.Invoke();
		}

		static void Pointer<T>(string path, Vector2 position, Action<T, PointerEventData> call) where T : class
		{
			GameObject go = FindObject(path);
			var data = new PointerEventData(EventSystem.current) { position = position };
			foreach (T handler in go.GetComponents<T>()) call(handler, data);
		}

		void Drag(string path, Vector2 position)
		{
			GameObject go = FindObject(path);
			if (dragging.Add(go)) Pointer<IBeginDragHandler>(path, position, (h, e) => h.OnBeginDrag(e));
			Pointer<IDragHandler>(path, position, (h, e) => h.OnDrag(e));
		}

		void Release(string path)
		{
			GameObject go = FindObject(path);
			if (dragging.Remove(go)) Pointer<IEndDragHandler>(path, Vector2.zero, (h, e) => h.OnEndDrag(e));
			Pointer<IPointerUpHandler>(path, Vector2.zero, (h, e) => h.OnPointerUp(e));
		}

		/// <summary>The object and its children as text: active or not, Text, Slider value, Image colour, Button state;
		/// the object's own line also gives its position and scale, or a RectTransform's anchored position and size.</summary>
		public static string Show(GameObject go)
		{
			var sb = new StringBuilder();
			Show(go, 0, sb);
			return sb.ToString().TrimEnd('\n');
		}

		static string Numbers(params float[] values)
		{
			var parts = new string[values.Length];
			for (int i = 0; i < values.Length; i++) parts[i] = values[i].ToString("0.##", CultureInfo.InvariantCulture);
			return "(" + string.Join(",", parts) + ")";
		}

		static void Show(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(' ', depth * 2).Append(go.name);
			if (!go.activeSelf) sb.Append(" (inactive)");
			if (depth == 0)
			{
				RectTransform rect = go.transform as RectTransform;
				Vector3 p = go.transform.position, s = go.transform.localScale;
				if (rect != null) sb.Append(" anchored=").Append(Numbers(rect.anchoredPosition.x, rect.anchoredPosition.y)).Append(" size=").Append(Numbers(rect.sizeDelta.x, rect.sizeDelta.y));
				else sb.Append(" position=").Append(Numbers(p.x, p.y, p.z));
				if (s != Vector3.one) sb.Append(" scale=").Append(Numbers(s.x, s.y, s.z));
			}
			Text text = go.GetComponent<Text>();
			if (text != null) sb.Append(" text=\"").Append(text.text).Append('"');
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) sb.Append(" slider=").Append(slider.value.ToString("0.###", CultureInfo.InvariantCulture));
			Image image = go.GetComponent<Image>();
			if (image != null && (image.color != Color.white || image.sprite != null || !image.enabled))
			{
				Color c = image.color;
				sb.AppendFormat(CultureInfo.InvariantCulture, " image=({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
				if (image.sprite != null) sb.Append(" sprite=").Append(image.sprite.name);
				if (!image.enabled) sb.Append(" hidden");
			}
			Button button = go.GetComponent<Button>();
			if (button != null) sb.Append(button.interactable ? " button" : " button(not interactable)");
			sb.Append('\n');
			foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, sb);
		}
	}
}
