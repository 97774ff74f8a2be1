using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the client and reads the user's actions, one a line:
///   click Handler [arg] | type Name text | wait seconds | show | quit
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
				if (!Player.Click(words[1], words.Length > 2 ? words[2] : null)) Console.WriteLine("no handler " + words[1]);
				Console.Write(Player.Screen());
				break;
			case "type":
				if (!Player.Type(words[1], words.Length > 2 ? words[2] : "")) Console.WriteLine("nothing named " + words[1]);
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
