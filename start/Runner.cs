// The start: does the Unity player's part for the game. It loads the first level from the scene table, runs
// frames at 1/30 s, passes taps and typed text on through NGUI, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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
				out_.Write(Show(rest));
				break;
			case "click":
				UICamera.Tap(Require(rest));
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

		/// <summary>
		/// While a request is out, each frame also waits a little real time, so that replies
		/// come back within a few frames as they would on a phone.
		/// </summary>
		public virtual void Frames(int count)
		{
			for (int i = 0; i < count; ++i) {
				if (ExecutionManager.GetInstance().HasTask())
					System.Threading.Thread.Sleep(2);
				Player.Frame(FRAME_TIME);
			}
		}

		/// <summary>
		/// The active object at a path from a root ("UI Root/Panel/Button"), or else the first
		/// active object whose path ends with it.
		/// </summary>
		public virtual GameObject Find(string path)
		{
			path = path.Trim('/');
			GameObject found = null;
			foreach (GameObject root in Player.Roots) {
				found = FindBelow(root, path);
				if (found != null)
					break;
			}
			return found;
		}

		private static GameObject FindBelow(GameObject obj, string path)
		{
			if (obj == null || !obj.activeInHierarchy)
				return null;
			string objPath = PathOf(obj);
			if (objPath == path || objPath.EndsWith("/" + path))
				return obj;
			foreach (Transform child in obj.transform) {
				GameObject found = FindBelow(child.gameObject, path);
				if (found != null)
					return found;
			}
			return null;
		}

		public static string PathOf(GameObject obj)
		{
			string path = obj.name;
			for (Transform t = obj.transform.parent; t != null; t = t.parent)
				path = t.name + "/" + path;
			return path;
		}

		private GameObject Require(string path)
		{
			GameObject obj = Find(path);
			if (obj == null)
				throw new ArgumentException("no active object at " + path);
			return obj;
		}

		/// <summary>
		/// What a button's UIButtonMessage does: SendMessage of the method to the object, with
		/// another object, a number or a text as its argument.
		/// </summary>
		private void Send(string rest)
		{
			string[] words = rest.Split(new char[] {' '}, 3);
			GameObject target = Require(words[0]);
			if (words.Length < 3) {
				target.SendMessage(words[1], SendMessageOptions.RequireReceiver);
				return;
			}
			object arg = Find(words[2]);
			if (arg == null) {
				int number;
				if (int.TryParse(words[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
					arg = number;
				else
					arg = words[2];
			}
			target.SendMessage(words[1], arg, SendMessageOptions.RequireReceiver);
		}

		private void Type(string rest)
		{
			string[] words = rest.Split(new char[] {' '}, 2);
			UIInput input = Require(words[0]).GetComponent<UIInput>();
			input.text = words.Length > 1 ? words[1] : string.Empty;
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
