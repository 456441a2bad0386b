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
		public const string Help = "commands: wait SECONDS | click NAME | tap X Z | drag NAME | drop NAME | key NAME | show | quit";

		/// <summary>Runs commands until quit or the end of input.</summary>
		public static void Run(TextReader input)
		{
			Engine.Step();
			string line;
			try { while ((line = input.ReadLine()) != null && Execute(line)) { } }
			catch (ExitException) { }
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
					{
						float[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
						Camera cam = Camera.main;
						if (cam == null || p.Length < 2) { Engine.Log("no camera to tap through"); break; }
						Input.Press(cam.WorldToScreenPoint(new Vector3(p[0], 0, p[1])));
						Engine.Step();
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

		static void Touch(string name, Func<GameObject, string> act)
		{
			GameObject g = Find(name);
			string why = g == null ? "nothing named " + name : act(g);
			if (why != null) Engine.Log("no input: " + why);
			Engine.Step();
		}

		/// <summary>The active object of that name (or path ending), the clickable one first.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Engine.Live().Where(g => g.activeInHierarchy && Ends(g.transform, path))
				.OrderByDescending(g => g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled).FirstOrDefault();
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
