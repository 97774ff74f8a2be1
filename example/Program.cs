using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the client and reads the user's actions, one a line:
///   click Handler [#n] [arg] | type Name [#n] text | guitype index text | press caption | wait seconds | show | quit
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Player.StartFirstScene();
		Console.Write(Player.Screen());
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3);
			switch (words[0])
			{
			case "click":
				string arg = words.Length > 2 ? words[2] : null;
				int handlerIndex = Which(ref arg);
				if (!Player.Click(words[1], arg, handlerIndex)) Console.WriteLine("no handler " + words[1]);
				Console.Write(Player.Screen());
				break;
			case "type":
				string text = words.Length > 2 ? words[2] : null;
				int nameIndex = Which(ref text);
				if (!Player.Type(words[1], text ?? "", nameIndex)) Console.WriteLine("nothing named " + words[1]);
				break;
			case "guitype":
				// Typed into the index-th text field that GUILayout draws, in the next frame.
				Host.GuiInput.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : "");
				break;
			case "press":
				Host.GuiInput.Press(string.Join(" ", words, 1, words.Length - 1));
				Host.Step();
				Console.Write(Player.Screen());
				break;
			case "wait":
				// Frames at the host's pace, so that the server's replies arrive meanwhile.
				for (float t = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture); t > 0; t -= 1 / 30f)
				{
					Host.Step();
					System.Threading.Thread.Sleep(33);
				}
				Console.Write(Player.Screen());
				break;
			case "show":
				Console.Write(Player.Screen());
				break;
			case "quit":
				Host.Quit();
				return;
			}
		}
		Host.Quit();
	}

	/// <summary>
	/// Takes a leading "#n" off the rest of the line: the n-th of the objects meant (1 without it).
	/// </summary>
	static int Which(ref string rest)
	{
		if (rest == null || !rest.StartsWith("#")) return 1;
		string[] parts = rest.Split(new[] { ' ' }, 2);
		rest = parts.Length > 1 ? parts[1] : null;
		return int.Parse(parts[0].Substring(1));
	}
}
