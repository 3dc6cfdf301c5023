using System;

/// <summary>
/// Starts the game and reads the host's commands from standard input, one a line.
/// Option: --screen WIDTHxHEIGHT (720x1280 when left out; 768x1024 gives the 4:3 layouts).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		int width = 720, height = 1280;
		int at = Array.IndexOf(args, "--screen");
		if (at >= 0 && at + 1 < args.Length)
		{
			string[] size = args[at + 1].Split('x');
			width = int.Parse(size[0]);
			height = int.Parse(size[1]);
		}
		Host.Start(width, height);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Host.Run(line);
		}
	}
}
