using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the client and reads the user's actions, one a line:
///   click Handler [#n] [arg] | type Name text | guitype index text | press caption | wait seconds | show | quit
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
				// "#n": the n-th active object with that handler; the rest of the line is the argument.
				string[] rest = words.Length > 2 && words[2].StartsWith("#") ? words[2].Split(new[] { ' ' }, 2) : null;
				int which = rest == null ? 1 : int.Parse(rest[0].Substring(1));
				string arg = rest == null ? (words.Length > 2 ? words[2] : null) : (rest.Length > 1 ? rest[1] : null);
				if (!Player.Click(words[1], arg, which)) Console.WriteLine("no handler " + words[1]);
				Console.Write(Player.Screen());
				break;
			case "type":
				if (!Player.Type(words[1], words.Length > 2 ? words[2] : "")) Console.WriteLine("nothing named " + words[1]);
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
}
