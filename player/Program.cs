using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project player -- [--seed N] [--data DIR] [--fresh-data]`. Builds scene 0 and reads
/// commands from standard input, one a line, until its end or until the game quits.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int? seed = null;
		bool freshData = false;
		string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--seed":
					if (i + 1 >= args.Length || !int.TryParse(args[i + 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
						return Fail("--seed needs a whole number");
					seed = n;
					i++;
					break;
				case "--data":
					if (i + 1 >= args.Length) return Fail("--data needs a folder");
					dataDir = args[++i];
					break;
				case "--fresh-data":
					freshData = true;
					break;
				default:
					return Fail("unknown option " + args[i]);
			}
		}

		var player = new GamePlayer(Console.Out);
		player.Start(seed, dataDir, freshData);
		Console.Error.WriteLine("[player] saved progress in " + player.DataDir);

		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			player.Execute(line);
			// The engine player ends when the game quits.
			if (EnginePlayer.QuitCount > 0) break;
		}
		return 0;
	}

	static int Fail(string message)
	{
		Console.Error.WriteLine("error: " + message);
		return 2;
	}
}
