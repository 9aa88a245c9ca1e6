// The start: plays the engine's part for the game's scripts, a command a line from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		Console.WriteLine(host.Report());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			try
			{
				Console.WriteLine(host.Do(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.GetBaseException().Message);
			}
		}
	}
}
