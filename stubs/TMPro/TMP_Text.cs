// Stands in for TextMesh Pro's text components (TMP_Text, TextMeshProUGUI) and their text info;
// not a renderer. Setting text (or colour) or enabling the component marks the text dirty; it
// is parsed again at the end of the frame (after LateUpdate) or at once by ForceMeshUpdate(),
// which raises TMPro_EventManager.TEXT_CHANGED_EVENT. Parsing keeps <link="id">text</link> (or
// <link=id>) as link info and strips every other rich-text tag. Each visible (non-white-space)
// character gets four vertices in meshInfo[0].colors32, starting at its vertexIndex.
//
// Layout (used by TMP_TextUtilities.FindIntersectingLink): character i of the parsed text
// occupies the screen box x in [r.xMin + i, r.xMin + i + 1), y in [r.yMin, r.yMax], where r is
// the text's RectTransform rect in screen space; one line, one unit per character.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace TMPro
{
	public enum TMP_VertexDataUpdateFlags { None = 0, Vertices = 1, Uv0 = 2, Uv2 = 4, Uv4 = 8, Colors32 = 16, All = 255 }

	public struct TMP_CharacterInfo
	{
		public char character;
		public int index;              // position in the source text
		public bool isVisible;
		public int vertexIndex;
		public int materialReferenceIndex;
		public Color32 color;
	}

	public struct TMP_MeshInfo
	{
		public Mesh mesh;
		public Color32[] colors32;
	}

	public struct TMP_LinkInfo : IEquatable<TMP_LinkInfo>
	{
		public TMP_Text textComponent;
		public int linkIdFirstCharacterIndex;     // in the source text
		public int linkIdLength;
		public int linkTextfirstCharacterIndex;   // in textInfo.characterInfo
		public int linkTextLength;
		internal string id;
		public string GetLinkID() => id ?? "";
		public string GetLinkText()
		{
			var sb = new StringBuilder();
			for (int i = 0; i < linkTextLength; i++) sb.Append(textComponent.textInfo.characterInfo[linkTextfirstCharacterIndex + i].character);
			return sb.ToString();
		}
		public bool Equals(TMP_LinkInfo o) => textComponent == o.textComponent && id == o.id
			&& linkIdFirstCharacterIndex == o.linkIdFirstCharacterIndex && linkIdLength == o.linkIdLength
			&& linkTextfirstCharacterIndex == o.linkTextfirstCharacterIndex && linkTextLength == o.linkTextLength;
		public override bool Equals(object o) => o is TMP_LinkInfo l && Equals(l);
		public override int GetHashCode() => (id ?? "").GetHashCode() ^ linkTextfirstCharacterIndex << 8 ^ linkTextLength;
	}

	public class TMP_TextInfo
	{
		public TMP_Text textComponent;
		public int characterCount;
		public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
		public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
		public TMP_MeshInfo[] meshInfo = { new TMP_MeshInfo { mesh = new Mesh(), colors32 = new Color32[0] } };
		public TMP_TextInfo(TMP_Text component) { textComponent = component; }
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		static readonly HashSet<TMP_Text> dirty = new HashSet<TMP_Text>();
		static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z#][^<>]*)>");
		[SerializeField] string m_text = "";
		[SerializeField] float m_fontSize = 36, m_fontSizeMax = 72;
		[SerializeField] bool m_enableAutoSizing;
		[NonSerialized] TMP_TextInfo info;

		static TMP_Text() => Canvas.willRenderCanvases += RegenerateDirty;

		public string text
		{
			get => m_text;
			set { if (m_text == (value ?? "")) return; m_text = value ?? ""; SetDirty(); }
		}
		public override Color color { get => base.color; set { base.color = value; SetDirty(); } }
		public float fontSize { get => m_fontSize; set => m_fontSize = value; }
		public float fontSizeMax { get => m_fontSizeMax; set => m_fontSizeMax = value; }
		public bool enableAutoSizing { get => m_enableAutoSizing; set => m_enableAutoSizing = value; }
		public TMP_TextInfo textInfo => info ?? (info = new TMP_TextInfo(this));

		void SetDirty() => dirty.Add(this);
		protected override void OnEnable() => SetDirty();
		static void RegenerateDirty()
		{
			var list = new List<TMP_Text>(dirty);
			dirty.Clear();
			foreach (var t in list)
				if (t != null && t.isActiveAndEnabled) UnityStandIn.Engine.Guard(t.ForceMeshUpdate);
		}

		/// <summary>Parses the text now and raises TEXT_CHANGED_EVENT.</summary>
		public void ForceMeshUpdate()
		{
			dirty.Remove(this);
			var ti = textInfo;
			var chars = new List<TMP_CharacterInfo>();
			var links = new List<TMP_LinkInfo>();
			Color32 c = color;
			int vertices = 0, pos = 0, openLink = -1;
			foreach (Match m in Tag.Matches(m_text + "<end>"))
			{
				for (; pos < m.Index; pos++)
				{
					bool visible = !char.IsWhiteSpace(m_text[pos]);
					chars.Add(new TMP_CharacterInfo { character = m_text[pos], index = pos, isVisible = visible, vertexIndex = vertices, color = c });
					if (visible) vertices += 4;
				}
				pos = m.Index + m.Length;
				var tag = m.Groups[2].Value;
				if (m.Groups[1].Value == "" && tag.StartsWith("link", StringComparison.OrdinalIgnoreCase) && tag.Length > 5 && tag[4] == '=')
				{
					int idStart = m.Index + 6, idLength = tag.Length - 5;
					if (tag[5] == '"' || tag[5] == '\'') { idStart++; idLength = Math.Max(0, idLength - 2); }
					var id = m_text.Substring(idStart, idLength);
					links.Add(new TMP_LinkInfo
					{
						textComponent = this, id = id, linkIdFirstCharacterIndex = idStart,
						linkIdLength = idLength, linkTextfirstCharacterIndex = chars.Count
					});
					openLink = links.Count - 1;
				}
				else if (m.Groups[1].Value == "/" && tag.Equals("link", StringComparison.OrdinalIgnoreCase) && openLink >= 0)
				{
					var l = links[openLink];
					l.linkTextLength = chars.Count - l.linkTextfirstCharacterIndex;
					links[openLink] = l;
					openLink = -1;
				}
			}
			if (openLink >= 0) { var l = links[openLink]; l.linkTextLength = chars.Count - l.linkTextfirstCharacterIndex; links[openLink] = l; }
			ti.characterCount = chars.Count;
			ti.characterInfo = chars.ToArray();
			ti.linkInfo = links.ToArray();
			var colors = new Color32[vertices];
			for (int i = 0; i < colors.Length; i++) colors[i] = c;
			ti.meshInfo[0].colors32 = colors;
			UpdateVertexData(TMP_VertexDataUpdateFlags.All);
			TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
		}

		/// <summary>Copies the mesh info's vertex colours into its mesh and hands the mesh to the canvas renderer.</summary>
		public void UpdateVertexData(TMP_VertexDataUpdateFlags flags)
		{
			foreach (var mi in textInfo.meshInfo)
			{
				mi.mesh.colors32 = (Color32[])mi.colors32.Clone();
				canvasRenderer.SetMesh(mi.mesh);
			}
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class FastAction<A>
	{
		readonly List<Action<A>> actions = new List<Action<A>>();
		public void Add(Action<A> a) { if (!actions.Contains(a)) actions.Add(a); }
		public void Remove(Action<A> a) => actions.Remove(a);
		public void Call(A a) { foreach (var x in actions.ToArray()) x(a); }
	}

	public static class TMPro_EventManager
	{
		public static readonly FastAction<Object> TEXT_CHANGED_EVENT = new FastAction<Object>();
	}

	public static class TMP_TextUtilities
	{
		/// <summary>The index in textInfo.linkInfo of the link under the position, or -1 (layout in the file header).</summary>
		public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
		{
			var r = text.rectTransform.WorldRect();
			if (position.y < r.yMin || position.y > r.yMax || position.x < r.xMin) return -1;
			int i = (int)Math.Floor(position.x - r.xMin);
			var links = text.textInfo.linkInfo;
			for (int k = 0; k < links.Length; k++)
				if (i >= links[k].linkTextfirstCharacterIndex && i < links[k].linkTextfirstCharacterIndex + links[k].linkTextLength) return k;
			return -1;
		}
	}
}
