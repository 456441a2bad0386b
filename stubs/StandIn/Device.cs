// Stand-in for the device: the screen and the touch. Reads typed commands, one a line, and prints what the player sees.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace StandIn
{
	public static class Device
	{
		static GameObject dragged;
		public const string Help = "commands: wait SECONDS | click NAME | tap X Z|NAME | swipe X Z|NAME X Z|NAME [SECONDS] | hold X Z|NAME SECONDS [X Z|NAME] | drag NAME | drop NAME | key NAME | show | quit";

		/// <summary>Runs commands until quit or the end of input.</summary>
		public static void Run(TextReader input)
		{
			Engine.Step();
			string line;
			try { while ((line = input.ReadLine()) != null && Execute(line)) { } }
			catch (ExitException) { }
			Engine.Quit();
		}

		/// <summary>One command; false on quit. NAME is an object's name, or a path "Parent/Child" ending in it.</summary>
		public static bool Execute(string line)
		{
			string[] w = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			string arg = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0])
			{
				case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "click": Touch(arg, g => UICamera.SimulateClick(g)); break;
				case "drag": dragged = Find(arg); if (dragged == null) Engine.Log("nothing named " + arg); break;
				case "drop":
					if (dragged == null) { Engine.Log("drag something first"); break; }
					Touch(arg, g => UICamera.SimulateDrag(dragged, g));
					dragged = null;
					break;
				case "tap":
				case "swipe":
				case "hold":
					{
						// tap A: a finger down and up at A. swipe A B [SECONDS]: the mouse pressed at A, moved to B, held there
						// SECONDS (default none), released. hold A SECONDS [B]: a finger down at A, kept still SECONDS, then drawn
						// to B if given (as swipe draws it: the mouse alone, so the camera does not pan), lifted. A point is "X Z"
						// (the world point under the main camera) or a NAME (that object, seen through the camera of highest depth
						// that draws its layer).
						string[] t = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
						int at = 0;
						Vector3? a = Point(t, ref at), b = w[0] == "swipe" ? Point(t, ref at) : null;
						if (a == null || (w[0] == "swipe" && b == null) || (w[0] == "hold" && at == t.Length)) { Engine.Log("no such point to touch: " + arg); break; }
						Input.Press(a.Value, w[0] != "swipe");
						Engine.Step();
						if (w[0] == "hold") { Engine.Run(float.Parse(t[at++], CultureInfo.InvariantCulture)); b = Point(t, ref at); }
						if (b != null)
						{
							Input.Move(b.Value, false);
							Engine.Step();
							if (at < t.Length) Engine.Run(float.Parse(t[at], CultureInfo.InvariantCulture));
						}
						Input.Release();
						Engine.Step();
						break;
					}
				case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); break;
				case "show": Engine.Log(Show()); break;
				case "quit": return false;
				default: Engine.Log(Help); break;
			}
			return true;
		}

		static Vector3? Point(string[] t, ref int at)
		{
			if (at < t.Length - 1 && float.TryParse(t[at], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
			{
				float z = float.Parse(t[at + 1], CultureInfo.InvariantCulture);
				at += 2;
				return Camera.main?.WorldToScreenPoint(new Vector3(x, 0, z));
			}
			GameObject g = at < t.Length ? Find(t[at++]) : null;
			Camera cam = g == null ? null : Camera.allCameras.Where(c => (c.cullingMask & (1 << g.layer)) != 0).OrderByDescending(c => c.depth).FirstOrDefault();
			return cam?.WorldToScreenPoint(g.transform.position);
		}

		static void Touch(string name, Func<GameObject, string> act)
		{
			GameObject g = Find(name);
			string why = g == null ? "nothing named " + name : act(g);
			if (why != null) Engine.Log("no input: " + why);
			Engine.Step();
		}

		/// <summary>The active object of that name (or path ending), the clickable one first; "NAME#N" is the Nth of that name
		/// (from 0, in the order they were made), for copies such as a list's cells.</summary>
		public static GameObject Find(string name)
		{
			int at = name.LastIndexOf('#'), n;
			if (at > 0 && int.TryParse(name.Substring(at + 1), out n)) name = name.Substring(0, at); else n = -1;
			string[] path = name.Split('/');
			var all = Engine.Live().Where(g => g.activeInHierarchy && Ends(g.transform, path));
			if (n >= 0) return all.ElementAtOrDefault(n);
			return all.OrderByDescending(g => g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled).FirstOrDefault();
		}
		static bool Ends(Transform t, string[] path)
		{
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != path[i]) return false;
			return true;
		}

		/// <summary>The active objects, as a tree, with their positions and what their components show.</summary>
		public static string Show()
		{
			StringBuilder s = new StringBuilder("== " + Engine.LoadedScene + " ==\n");
			foreach (GameObject r in Engine.Roots().Where(g => g.activeInHierarchy)) Show(r.transform, 0, s);
			return s.ToString().TrimEnd();
		}
		static void Show(Transform t, int depth, StringBuilder s)
		{
			Vector3 p = t.position;
			s.Append(' ', depth * 2).Append(t.name).AppendFormat(CultureInfo.InvariantCulture, " @{0:0.##},{1:0.##},{2:0.##}", p.x, p.y, p.z);
			foreach (Component c in t.gameObject.GetComponents<Component>())
			{
				string d = c.Describe();
				if (d != null) s.Append(" [").Append(d).Append(']');
			}
			s.Append('\n');
			foreach (Transform c in t) if (c.gameObject.activeSelf) Show(c, depth + 1, s);
		}
	}
}
