// Stand-in for the Unity engine, which can't be had here: time, input, screen, immediate-mode GUI,
// saved preferences and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => 0.25f;
	}

	public enum KeyCode { None, R, Alpha1, Alpha2, Alpha3, Alpha4, Mouse0, Mouse1 }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = held;
		static Vector3? mouse, mouseBefore;

		/// <summary>Host side, before each frame: the keys held, and where the mouse button is held (null when up).</summary>
		public static void Set(IEnumerable<KeyCode> keys, Vector3? mouseHeld)
		{
			heldBefore = held;
			held = new HashSet<KeyCode>(keys);
			mouseBefore = mouse;
			mouse = mouseHeld;
		}

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKey(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

		internal static bool MouseHeldIn(Rect rect) => mouse is Vector3 point && rect.Contains(point);
		internal static bool MouseDownIn(Rect rect) => MouseHeldIn(rect) && mouseBefore == null;
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public class Texture : Object { }
	public class GUIStyle { }
	public class GUISkin : Object { }

	public class GUIText : Behaviour
	{
		public string text;
	}

	/// <summary>Records what it draws in the frame, for the host to show; positions have a top-left origin.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static readonly List<string> drawn = new List<string>();

		static void Draw(string kind, Rect position, string text) => drawn.Add(kind + " \"" + text + "\" " + position);

		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);

		public static bool Button(Rect position, string text) => Button(position, text, null);

		/// <summary>True in the frame the mouse button goes down inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", position, text);
			return Input.MouseDownIn(position);
		}

		/// <summary>True in every frame the mouse button is held inside it.</summary>
		public static bool RepeatButton(Rect position, string text)
		{
			Draw("repeat button", position, text);
			return Input.MouseHeldIn(position);
		}
	}

	/// <summary>Kept as key=value lines in a file of the working folder, read back on the next run.</summary>
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= !File.Exists(file) ? new Dictionary<string, int>()
			: File.ReadLines(file).Where(line => line.Contains('=')).Select(line => line.Split('=')).ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1]));

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value;

		public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));

		internal static void Reload() => values = null;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>Draws in the editor's scene view only: the editor is not rebuilt, so nothing is shown.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
