using System;

// Starts the game: dotnet run --project example -- WEAPON [online]; then one command a line.
public static class Program {
	public static int Main (string[] args) {
		if (args.Length < 1 || Array.IndexOf (Level.Weapons, args [0]) < 0) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- WEAPON [online], WEAPON one of " + string.Join (", ", Level.Weapons));
			return 1;
		}
		var host = new Host (args [0], args.Length > 1 && args [1] == "online");
		Console.WriteLine (host.Status ());
		string line;
		while (!host.Ended && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (host.Do (line));
		}
		return 0;
	}
}
