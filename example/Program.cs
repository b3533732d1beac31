using System;
using Menu.constant;
using Menu.model;
using UnityStandIn;

namespace Example
{
	/// <summary>
	/// Starts the game as Unity's player would and runs it until it quits, printing its log and
	/// each change of the menu's state. "--frames N" stops it after N frames at the most.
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
			MenuStateEnum state = HellinkCameras.State;
			int frames = 0;
			for (; frames < maxFrames && !Engine.QuitRequested; frames++)
			{
				Engine.Frame(Start.FrameTime);
				if (HellinkCameras.State != state)
				{
					Console.WriteLine("[Host] Menu state: " + state + " -> " + HellinkCameras.State);
					state = HellinkCameras.State;
				}
			}
			Console.WriteLine("[Host] Stopped after " + frames + " frames" + (Engine.QuitRequested ? ", the game quit." : "."));
			return 0;
		}
	}
}
