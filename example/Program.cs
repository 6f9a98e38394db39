// The host's part: `dotnet run --project example [--language NAME] [--model NAME]` starts the game
// at the intro screen and reads commands from standard input, one per line (see README).
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--language") Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1], true);
				else if (args[i] == "--model") SystemInfo.deviceModel = args[i + 1];
				else { Console.Error.WriteLine("usage: Example [--language NAME] [--model NAME]"); return 2; }
			}
			using (Host host = new Host(Console.Out))
			{
				host.Start();
				host.Report(Console.Out);
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					Console.WriteLine("> " + line);
					if (!host.Execute(line, Console.Out)) break;
				}
			}
			return 0;
		}
	}
}
