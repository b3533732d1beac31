// Stands in for Unity's AudioSource: plays nothing; it keeps its state and records what starts
// playing at which volume (UnityStandIn.Recorded.Sounds). A non-looping clip stops after its
// length (placeholder clips last one second). Not a renderer.
using UnityStandIn;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		[System.NonSerialized] float startedAt = float.NaN;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying => !float.IsNaN(startedAt) && clip != null && (loop || Time.time - startedAt < clip.length);

		public void Play()
		{
			startedAt = Time.time;
			Record(clip, volume, false);
		}
		public void Stop() => startedAt = float.NaN;
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) => Record(oneShot, volume * volumeScale, true);

		void Record(AudioClip c, float v, bool oneShot) =>
			Recorded.Sounds.Add(new Recorded.Sound { Source = this, Clip = c, Volume = mute ? 0 : v, OneShot = oneShot, Time = Time.time });
	}
}
