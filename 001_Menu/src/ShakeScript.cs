using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the main camera: each frame it moves by a random offset of the current strength, which
/// decays by the given factor, until the duration is over; then the camera goes back in place.
/// </summary>
public class ShakeScript : Singleton<ShakeScript>
{
	public enum ScreenshakeTypes
	{
		Weak,
		Medium,
		Strong,
		VeryStrong
	}

	private Coroutine _shake;
	private Transform _shaken;
	private Vector3 _origin;

	public void Shake(ScreenshakeTypes type = ScreenshakeTypes.Medium)
	{
		switch (type)
		{
		case ScreenshakeTypes.Weak:
			Shake(0.05f, 0.3f, 0.95f);
			break;
		case ScreenshakeTypes.Medium:
			Shake(0.15f, 0.4f, 0.95f);
			break;
		case ScreenshakeTypes.Strong:
			Shake(0.5f, 0.5f, 0.95f);
			break;
		case ScreenshakeTypes.VeryStrong:
			Shake(1.5f, 0.6f, 0.95f);
			break;
		}
	}

	public void Shake(float strength, float duration, float decay)
	{
		if (_shake != null)
		{
			StopCoroutine(_shake);
			_shaken.localPosition = _origin;
		}
		if (Camera.main == null)
		{
			return;
		}
		_shaken = Camera.main.transform;
		_origin = _shaken.localPosition;
		_shake = StartCoroutine(_shakeRoutine(strength, duration, decay));
	}

	private IEnumerator _shakeRoutine(float strength, float duration, float decay)
	{
		for (float time = 0; time < duration; time += Time.deltaTime)
		{
			Vector3 offset = Random.insideUnitSphere * strength;
			_shaken.localPosition = _origin + new Vector3(offset.x, offset.y, 0);
			strength *= decay;
			yield return null;
		}
		_shaken.localPosition = _origin;
		_shake = null;
	}
}
