// Stands in for Unity's asset types (TextAsset, Sprite, AudioClip, Material, Shader, Texture2D,
// Mesh): data holders, not a renderer. Art loaded from Resources is a blank placeholder named
// after its path; Texture2D keeps the bytes it is given (LoadImage/EncodeToPNG round-trip).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
		public byte[] bytes => data;
		public override string ToString() => text;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] png = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Keeps the bytes and reads the size from a PNG header when there is one.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			png = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return true;
		}
		public byte[] EncodeToPNG() => (byte[])png.Clone();
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
	}

	public sealed class AudioClip : Object
	{
		/// <summary>Placeholder clips last one second.</summary>
		public float length { get; internal set; } = 1f;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { shader = source.shader; name = source.name; colors = new Dictionary<string, Color>(source.colors); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string property, Color value) => colors[property] = value;
		public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
	}
}
