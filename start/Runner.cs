// The start: does the Unity player's part for the game. It loads the first level from the scene table, runs
// frames at 1/30 s, passes taps and typed text on through NGUI, and prints what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// Reads the typed commands (frames, wait, show, click, send, type, quit), one a line.
	/// </summary>
	public class Runner
	{
		public const float FRAME_TIME = 1f / 30f;

		private readonly TextWriter out_;

		public Runner(TextWriter output)
		{
			out_ = output;
		}

		/// <summary>
		/// Puts the scene table in place and loads the first level, as the player does at launch.
		/// </summary>
		public virtual void Boot(string firstLevel)
		{
			Player.Reset();
			Player.Scenes.Clear();
			foreach (KeyValuePair<string, Type[]> level in SceneTable.Levels)
				Player.Scenes[level.Key] = level.Value;
			Player.Prefabs = SceneTable.Prefabs;
			// A level played directly, as the editor plays an open one, carries its test scripts
			// on this first load only.
			Type[] test;
			if (SceneTable.TestScenes.TryGetValue(firstLevel, out test))
				Player.Scenes[firstLevel] = SceneTable.Levels[firstLevel].Concat(test).ToArray();
			Application.LoadLevel(firstLevel);
			Frames(1);
			if (test != null)
				Player.Scenes[firstLevel] = SceneTable.Levels[firstLevel];
		}

		/// <summary>
		/// Runs one command; false once the script says quit.
		/// </summary>
		public virtual bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			string[] words = line.Split(new char[] {' '}, 2);
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0]) {
			case "frames":
				Frames(int.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "wait":
				Frames((int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / FRAME_TIME));
				break;
			case "show":
				out_.Write(Show(Unquote(rest)));
				break;
			case "click":
				UICamera.Tap(Require(Unquote(rest)));
				Frames(1);
				break;
			case "send":
				Send(rest);
				Frames(1);
				break;
			case "type":
				Type(rest);
				Frames(1);
				break;
			case "quit":
				return false;
			default:
				out_.WriteLine("unknown command: " + words[0]);
				break;
			}
			return true;
		}

		public virtual void Run(TextReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null) {
				try {
					if (!Execute(line))
						break;
				}
				catch (Exception e) {
					out_.WriteLine("error: " + e.Message);
				}
			}
		}

		private static readonly FieldInfo tasks_ = typeof(ExecutionManager).GetField("tasks_", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// Before each frame, waits (in real time, at most 15 s, past the 10 s network timeout) for the
		/// requests already out, so that a reply comes back in the next frames as it would on a phone,
		/// even on a busy machine; otherwise game time would run on while the server waits for a CPU.
		/// </summary>
		public virtual void Frames(int count)
		{
			for (int i = 0; i < count; ++i) {
				DateTime end = DateTime.UtcNow.AddSeconds(15);
				while (Pending() && DateTime.UtcNow < end)
					System.Threading.Thread.Sleep(1);
				Player.Frame(FRAME_TIME);
			}
		}

		private static bool Pending()
		{
			return ((IList)tasks_.GetValue(ExecutionManager.GetInstance())).Cast<object>()
				.Any(job => !((Task)job.GetType().GetField("work_").GetValue(job)).IsCompleted);
		}

		/// <summary>
		/// The active object at a path from a root ("UI Root/Panel/Button"), or else the first
		/// active object whose path ends with it. A part "NAME#N" is the Nth (from 1) of the active
		/// objects of that name under the same parent ("Grid/Row(Clone)#2/Button").
		/// </summary>
		public virtual GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			GameObject found = null;
			foreach (GameObject root in Player.Roots) {
				found = FindBelow(root, parts);
				if (found != null)
					break;
			}
			return found;
		}

		private static GameObject FindBelow(GameObject obj, string[] parts)
		{
			if (obj == null || !obj.activeInHierarchy)
				return null;
			if (Matches(obj, parts, parts.Length - 1))
				return obj;
			foreach (Transform child in obj.transform) {
				GameObject found = FindBelow(child.gameObject, parts);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Whether the object stands for the path's part i and its parents for the parts before it.
		/// </summary>
		private static bool Matches(GameObject obj, string[] parts, int i)
		{
			string name = parts[i];
			int mark = name.LastIndexOf('#');
			int nth;
			if (mark > 0 && int.TryParse(name.Substring(mark + 1), NumberStyles.None, CultureInfo.InvariantCulture, out nth)) {
				name = name.Substring(0, mark);
				Transform parent = obj.transform.parent;
				IEnumerable<GameObject> siblings = parent != null
					? parent.Cast<Transform>().Select(t => t.gameObject) : Player.Roots;
				if (siblings.Where(g => g.activeInHierarchy && g.name == name).ElementAtOrDefault(nth - 1) != obj)
					return false;
			}
			if (obj.name != name)
				return false;
			if (i == 0)
				return true;
			return obj.transform.parent != null && Matches(obj.transform.parent.gameObject, parts, i - 1);
		}

		private GameObject Require(string path)
		{
			GameObject obj = Find(path);
			if (obj == null)
				throw new ArgumentException("no active object at " + path);
			return obj;
		}

		/// <summary>
		/// The first word of the text, or its first "quoted part" (a path with spaces); the text
		/// keeps what follows.
		/// </summary>
		private static string Next(ref string text)
		{
			int end = text.StartsWith("\"") ? text.IndexOf('"', 1) : text.IndexOf(' ');
			if (end < 0)
				end = text.Length;
			string word = Unquote(text.Substring(0, Math.Min(end + 1, text.Length)).Trim());
			text = text.Substring(Math.Min(end + 1, text.Length)).Trim();
			return word;
		}

		private static string Unquote(string text)
		{
			return text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
		}

		/// <summary>
		/// What a button's UIButtonMessage does: SendMessage of the method to the object, with
		/// another object, a number or a text as its argument.
		/// </summary>
		private void Send(string rest)
		{
			GameObject target = Require(Next(ref rest));
			string method = Next(ref rest);
			if (rest.Length == 0) {
				target.SendMessage(method, SendMessageOptions.RequireReceiver);
				return;
			}
			string text = Unquote(rest);
			object arg = Find(text);
			if (arg == null) {
				int number;
				if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
					arg = number;
				else
					arg = text;
			}
			target.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
		}

		private void Type(string rest)
		{
			UIInput input = Require(Next(ref rest)).GetComponent<UIInput>();
			input.text = rest;
		}

		/// <summary>
		/// The active objects below a path, one a line, indented, with each label's text, sprite's
		/// name, slider's value and input's text.
		/// </summary>
		public virtual string Show(string path)
		{
			StringBuilder text = new StringBuilder();
			if (path.Length > 0)
				ShowObject(Require(path), 0, text);
			else
				foreach (GameObject root in Player.Roots.ToList())
					ShowObject(root, 0, text);
			return text.ToString();
		}

		private static void ShowObject(GameObject obj, int depth, StringBuilder text)
		{
			if (obj == null || !obj.activeInHierarchy)
				return;
			text.Append(new string(' ', depth * 2)).Append(obj.name);
			// Components are read as they are: a lookup by type would add one to a placeholder.
			foreach (Component component in obj.GetComponents<Component>()) {
				if (component is UILabel)
					text.Append(" [label: ").Append(((UILabel)component).text).Append(']');
				else if (component is UISprite)
					text.Append(" [sprite: ").Append(((UISprite)component).spriteName).Append(']');
				else if (component is UISlider)
					text.Append(" [slider: ").Append(((UISlider)component).sliderValue.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
				else if (component is UIInput)
					text.Append(" [input: ").Append(((UIInput)component).text).Append(']');
			}
			text.Append('\n');
			foreach (Transform child in obj.transform)
				ShowObject(child.gameObject, depth + 1, text);
		}
	}
}
