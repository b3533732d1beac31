using System.Collections;
using Common.dialog.command;
using UnityEngine;

/// <summary>
/// Runs a callback, or an animation of its own object, after a delay. The first one awake is the
/// shared Instance used for plain waits.
/// </summary>
public class DelayAnimation : MonoBehaviour
{
	public static DelayAnimation Instance { get; private set; }

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public void Wait(ResumeAfterWaiting callback, float delay)
	{
		StartCoroutine(_wait(callback, delay));
	}

	/// <summary>
	/// Drops every wait not yet over; their callbacks never run.
	/// </summary>
	public void KillAll()
	{
		StopAllCoroutines();
	}

	public void LaunchDelayAnim(string animName, float delay)
	{
		Wait(() =>
		{
			Animator animator = GetComponent<Animator>();
			animator.enabled = true;
			animator.Play(animName, -1, 0f);
		}, delay);
	}

	private IEnumerator _wait(ResumeAfterWaiting callback, float delay)
	{
		yield return new WaitForSeconds(delay);
		callback();
	}
}
