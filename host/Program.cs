// The host: registers the scene builders, loads TitleScene and steps the frame loop on commands
// read from standard input, one per line, until end of input or Application.Quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// These defaults apply when the matching option is not given.
			var platform = RuntimePlatform.LinuxPlayer;
			var language = SystemLanguage.English;
			string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
			int seed = 0;
			// Options come in pairs. A trailing option without a value fails the i + 1 check and
			// is ignored.
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					// The parse ignores case, and a bad value throws here, outside the read loop's
					// try.
					case "--language": language = Enum.Parse<SystemLanguage>(args[i + 1], true); break;
					case "--platform": platform = Enum.Parse<RuntimePlatform>(args[i + 1], true); break;
					case "--data": data = args[i + 1]; break;
					case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
					// An unknown option exits with code 2 before any scene is built.
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			Engine.Reset(data, platform, language, seed);
			Scenes.Register();
			// TitleScene is loaded only if a builder is registered for it.
			if (Engine.HasScene("TitleScene")) Engine.LoadScene("TitleScene");

			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with # are skipped without an echo.
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				// Parse errors and unknown commands print "? " with the message, and the loop goes
				// on. Any other exception ends the program.
				try { Run(line); }
				catch (Exception e) when (e is FormatException || e is ArgumentException) { Console.WriteLine("? " + e.Message); }
			}
			return 0;
		}

		/// <summary>One command: wait SECONDS, tap, press, release, click NAME, key NAME, screen.</summary>
		public static void Run(string line)
		{
			// The split is on the first space only, so "click Start Button" passes the argument
			// "Start Button".
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "tap": Touch.Tap(); break;
				case "press": Touch.Press(); break;
				case "release": Touch.Release(); break;
				case "click": Touch.Click(arg); break;
				// The key press is followed by one engine step so it takes effect.
				case "key": Engine.PressKey(Enum.Parse<KeyCode>(arg, true)); Engine.Step(); break;
				case "screen": Console.Write(Touch.Screen()); break;
				default: throw new ArgumentException("unknown command " + parts[0]);
			}
		}
	}
}
