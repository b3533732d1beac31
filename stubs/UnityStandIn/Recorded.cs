// What the engine stand-in's sound and animation components were asked to do (host API, not
// Unity's own), so a test can read it. Cleared by Engine.Reset(). Not a renderer.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
	public static class Recorded
	{
		public sealed class Sound
		{
			public AudioSource Source;
			public AudioClip Clip;
			public float Volume;     // the source's volume times the one-shot scale; 0 when muted
			public bool OneShot;
			public float Time;       // Time.time when it started
		}
		public sealed class Animation
		{
			public Animator Animator;
			public string Request;   // "Play:<state>", "SetTrigger:<name>", "ResetTrigger:<name>"
			public float Time;
		}
		public static readonly List<Sound> Sounds = new List<Sound>();
		public static readonly List<Animation> Animations = new List<Animation>();
		internal static void Clear() { Sounds.Clear(); Animations.Clear(); }
	}
}
