// The start: a console player that plays the engine's part (builds each scene, runs frames, reads commands).
using System;

namespace GamePlayer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Player.Start(args.Length > 0 ? args[0] : "0_intro");
			string line;
			while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Player.Execute(line))
					break;
			}
			return 0;
		}
	}
}
