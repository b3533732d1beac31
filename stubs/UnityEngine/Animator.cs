// Stands in for Unity's Animator: no animation clips; it records what it is asked
// (UnityStandIn.Recorded.Animations) and runs a one-second state whose normalizedTime grows from 0
// after Play/SetTrigger while the animator is enabled, so a state "ends" after one second.
// Not a renderer.
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
	}

	public sealed class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		AnimatorStateInfo current;
		public float speed { get; set; } = 1;

		public void Play(string stateName, int layer = -1, float normalizedTime = 0)
		{
			current = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
			Record("Play:" + stateName);
		}
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			current = new AnimatorStateInfo { state = name };
			Record("SetTrigger:" + name);
		}
		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
			Record("ResetTrigger:" + name);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;

		void Record(string request) => Recorded.Animations.Add(new Recorded.Animation { Animator = this, Request = request, Time = Time.time });
		void Update() => current.normalizedTime += Time.deltaTime * speed;
	}
}
