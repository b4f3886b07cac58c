// The start: registers the scenes, loads scene 0 and runs frames at 60 per second of game time.
// Input comes from standard input, one line a frame or a command; what the player would see is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		/// <summary>
		/// One frame is 1/60 s, about 0.0167 s, of game time, however long the frame takes in real
		/// time.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		public static int Main(string[] args)
		{
			if (Array.IndexOf(args, "--touch") >= 0) Engine.Platform = RuntimePlatform.IPhonePlayer;	// the touch build
			Scenes.Register();
			var screen = new ScreenPrinter(Console.Out);
			Engine.LoadScene(0);
			// The first screen is printed before any input is read.
			screen.Print();
			string line;
			while (!Finished && (line = Console.ReadLine()) != null)
			{
				// A missing argument, an unknown key name or a bad number is reported and reading
				// goes on. Any other exception ends the program.
				try { Run(line.Trim(), screen); }
				catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
				{
					Console.WriteLine("? bad command: " + e.Message);
				}
			}
			if (Engine.QuitRequested) Console.WriteLine("Application.Quit()");
			return 0;
		}

		// Set by Application.Quit().
		public static bool Finished => Engine.QuitRequested;

		static void Run(string line, ScreenPrinter screen)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0].ToLowerInvariant() : "";
			switch (command)
			{
				case "":
					Frames(1, screen);
					break;
				// The key is down for one frame, then up for one more so the release is seen: two
				// frames in all.
				case "press":
					Engine.Press(Key(words[1]));
					Frames(1, screen);
					Engine.Release(Key(words[1]));
					Frames(1, screen);
					break;
				case "hold":
					Engine.Press(Key(words[1]));
					Frames(words.Length > 2 ? int.Parse(words[2]) : 1, screen);
					Engine.Release(Key(words[1]));
					Frames(1, screen);
					break;
				case "down":
					Engine.Press(Key(words[1]));
					break;
				case "up":
					Engine.Release(Key(words[1]));
					break;
				case "button":	// a gamepad button, e.g. "button P1 A / Cross 2"
					Engine.SetButton(Name(words), true);
					// The last word is the frame count and the words between are the name: "button
					// P1 A / Cross 2" holds "P1 A / Cross" for 2 frames.
					Frames(int.Parse(words[words.Length - 1]), screen);
					Engine.SetButton(Name(words), false);
					Frames(1, screen);
					break;
				case "axis":	// a gamepad axis, kept until set again, e.g. "axis P1 D-Pad X Axis 1"
					// Invariant culture, so "0.5" parses the same whatever the system's locale.
					Engine.SetAxis(Name(words), float.Parse(words[words.Length - 1], System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "wait":
					Frames(words.Length > 1 ? int.Parse(words[1]) : 1, screen);
					break;
				case "status":
					Console.WriteLine(Scenes.Status());
					break;
				case "touch":
					Engine.Touch(int.Parse(words[1]), new Vector2(float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture)));
					break;
				case "lift":
					Engine.Lift(int.Parse(words[1]));
					break;
				default:
					Console.WriteLine("? commands: press KEY | hold KEY N | down KEY | up KEY | button NAME N | axis NAME VALUE | touch ID X Y | lift ID | wait N | status | (empty line: one frame)");
					break;
			}
		}

		static KeyCode Key(string name)
		{
			// Case is ignored, so "space" gives KeyCode.Space. An unknown name throws
			// ArgumentException.
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}

		// The words between the command and its number: a button's or axis's name (they hold spaces).
		static string Name(string[] words)
		{
			// With only the command word the count is -1, and string.Join throws
			// ArgumentOutOfRangeException, which is reported as a bad command.
			return string.Join(" ", words, 1, words.Length - 2);
		}

		static void Frames(int count, ScreenPrinter screen)
		{
			// Stops early once Application.Quit is called, so no frame runs after it.
			for (int i = 0; i < count && !Finished; i++)
			{
				Engine.Step(FrameTime);
				screen.Print();
			}
		}
	}
}
