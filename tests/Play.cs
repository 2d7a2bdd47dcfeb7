using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Drives the game as the example does: its scenes, its typed commands.
static class Play {
	// A fresh game in scene n (0 Loading, 1 Menu, 2 Tutorial, 3 Stage1), before its first frame.
	public static void Load(int scene) {
		Host.Reset();
		Message.Clear();
		Values.playing = Values.magnetBlue = Values.magnetRed = false;
		Values.fishCnt = 0;
		Scenes.Register();
		Host.Load(scene);
	}

	// Stage1 after "GO!", once the penguin has turned to the front.
	public static Pen Playing() {
		Load(3);
		Run("wait 4");
		return Objs.pen.Instance;
	}

	// Runs typed commands; returns what the game printed meanwhile.
	public static string Run(params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try {
			foreach (string command in commands) Program.Run(command);
		} finally {
			Console.SetOut(console);
		}
		return said.ToString();
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void Put(Component c, float x, float z) {
		c.transform.position = new Vector3(x, 0.05f, z);
	}

	public static string SelectedRing() {
		return Host.objects.Single(o => o.GetComponent<SelRing>() != null && o.GetComponent<SelRing>().selected).name;
	}
}
