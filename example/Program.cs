using System;
using UnityStandIn;

namespace Example
{
	/// <summary>
	/// Starts the game as Unity's player would and runs it until it quits. "--frames N" stops it
	/// after N frames at the most.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int maxFrames = int.MaxValue;
			int index = Array.IndexOf(args, "--frames");
			if (index >= 0 && index + 1 < args.Length)
			{
				maxFrames = int.Parse(args[index + 1]);
			}
			Start.Boot();
			int frames = Engine.Run(Start.FrameTime, maxFrames);
			Console.WriteLine("Stopped after " + frames + " frames" + (Engine.QuitRequested ? ", the game quit." : "."));
			return 0;
		}
	}
}
