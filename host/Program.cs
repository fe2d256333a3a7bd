using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Starts the game: builds the splash scene, which loads the main scene, runs them to the main
/// panel (or the login panel) and then takes the player's input, one typed line a command:
///   click &lt;object path&gt;   a tap on the object (e.g. click PanelMain/ButtonBuild)
///   type &lt;path&gt; &lt;text&gt;    text typed into the input field there
///   press / release &lt;path&gt;  a finger put down on the object, lifted from it
///   drag &lt;path&gt; &lt;dx&gt; &lt;dy&gt;  the finger held on the object moved by that many pixels
///   tap &lt;x&gt; &lt;z&gt;         a tap on the island or the sea at that point of the ground
///   back                 the device's back key
///   wait &lt;seconds&gt;        lets the game run
///   show                 the top panel's name and its labels, then the other panels on screen
///   send &lt;object&gt; &lt;message&gt; [text]   a platform SDK's message (UnitySendMessage)
///   quit                 ends (so does the end of the input)
/// Offline (taste mode) by default; --online [--host H] [--port N] plays against the game server;
/// --channel C sets the build's channel (Cfg.chlType).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		bool online = false;
		string host = "127.0.0.1";
		int port = 7301;
		string channel = ChlType.DEMO;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--online":
					online = true;
					break;
				case "--host" when i + 1 < args.Length:
					host = args[++i];
					break;
				case "--port" when i + 1 < args.Length && int.TryParse(args[i + 1], out port):
					i++;
					break;
				case "--channel" when i + 1 < args.Length:
					channel = args[++i];
					break;
				default:
					Console.Error.WriteLine("usage: Host [--online] [--host H] [--port N] [--channel C]");
					return 2;
			}
		}

		Scene.splash(online, host, port, channel);
		Scene.start();
		Console.WriteLine(Scene.show());

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
				case "click":
					if (!Scene.click(arg))
					{
						Console.WriteLine("no active object at " + arg);
					}
					// The panels switch in the next frames.
					Scene.run(0.2f);
					break;
				case "wait":
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
					{
						Console.WriteLine("wait <seconds>");
						break;
					}
					Scene.run(seconds);
					break;
				case "type":
				case "press":
				case "release":
				case "drag":
				case "tap":
					if (!input(words[0], arg))
					{
						Console.WriteLine("no active object or bad numbers: " + line.Trim());
					}
					Scene.run(0.2f);
					break;
				case "back":
					Scene.back();
					Scene.run(0.2f);
					break;
				case "send" when arg.Contains(' '):
					string[] message = arg.Split(' ', 3);
					GameObject.Find(message[0])?.SendMessage(message[1], message.Length > 2 ? message[2] : string.Empty);
					Scene.run(0.2f);
					break;
				case "show":
					Console.WriteLine(Scene.show());
					break;
				case "quit":
					StandIn.quit();
					return 0;
				default:
					Console.WriteLine("commands: click <object path>, type <object path> <text>, press <object path>, release <object path>,"
						+ " drag <object path> <dx> <dy>, tap <x> <z>, back, send <object> <message> [text], wait <seconds>, show, quit");
					break;
			}
		}
		StandIn.quit();
		return 0;
	}

	/// <summary>
	/// The other input of a finger or the keyboard, to the object at the path that begins arg.
	/// </summary>
	static bool input(string command, string arg)
	{
		string[] words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n = Array.ConvertAll(words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN);
		switch (command)
		{
			case "type":
				int space = arg.IndexOf(' ');
				return space > 0 && Scene.type(GameObject.Find(arg.Substring(0, space)), arg.Substring(space + 1));
			case "press":
				return Scene.press(GameObject.Find(arg));
			case "release":
				return Scene.release(GameObject.Find(arg));
			case "drag":
				return words.Length >= 3 && !float.IsNaN(n[^1] + n[^2])
					&& Scene.drag(GameObject.Find(string.Join(" ", words, 0, words.Length - 2)), n[^2], n[^1]);
			default:
				if (words.Length != 2 || float.IsNaN(n[0] + n[1]))
				{
					return false;
				}
				Scene.tap(n[0], n[1]);
				return true;
		}
	}
}
