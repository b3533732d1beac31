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
		Vector3[] points = new Vector3[0];
		public bool enabled { get; set; } = true;
		public float startWidth { get; set; } = 1;
		public float endWidth { get; set; } = 1;
		public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
		public void SetPositions(Vector3[] positions) { positionCount = positions.Length; positions.CopyTo(points, 0); }
	}
}
