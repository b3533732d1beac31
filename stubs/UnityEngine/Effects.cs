// Stands in for Unity's ParticleSystem and LineRenderer: they hold their state (particles
// emitted, positions); nothing is drawn.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public float startLifetime { get; set; } = 5;
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Emit(int count) => particleCount += count;
		public void Clear() => particleCount = 0;
	}

	public sealed class LineRenderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}
}
