// The start: registers the scenes, loads the first one and answers commands from standard input, one a line.
using System;

static class Program
{
	public static void Main(string[] args)
	{
		Scenes.register();
		Commands commands = new Commands();
		Console.WriteLine(commands.run("load " + (args.Length > 0 ? args[0] : "scene_main")));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string answer = commands.run(line);
			if (answer.Length > 0)
			{
				Console.WriteLine(answer);
			}
		}
	}
}
