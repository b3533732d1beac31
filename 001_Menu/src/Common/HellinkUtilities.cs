using Menu.model;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using TMPro;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Helpers shared by the games: the menu's model when there is one, and the links of a text.
	/// </summary>
	public static class HellinkUtilities
	{
		/// <summary>
		/// Null when the scene runs without the menu, whose context binds the main model.
		/// </summary>
		public static IMainModel GetMainModel(IInjectionBinder injector)
		{
			try
			{
				return injector.GetInstance<IMainModel>();
			}
			catch (InjectionException e)
			{
				Debug.Log("There's no main model in the context " + e.Message);
				return null;
			}
		}

		/// <summary>
		/// Index of the link under the mouse in the text's last layout, -1 when there is none.
		/// </summary>
		public static int GetLinkIndexUnderMouse(TextMeshProUGUI tmp)
		{
			return TMP_TextUtilities.FindIntersectingLink(tmp, Input.mousePosition, null);
		}

		/// <summary>
		/// Null for a link that belongs to no text, such as an empty TMP_LinkInfo.
		/// </summary>
		public static string GetLinkText(TMP_LinkInfo link)
		{
			return link.textComponent == null ? null : link.GetLinkText();
		}

		/// <summary>
		/// Paints the four vertices of every visible character of the link.
		/// </summary>
		public static void UpdateTMPLinkColor(TextMeshProUGUI tmp, TMP_LinkInfo linkInfo, Color32 color)
		{
			Color32[] colors = tmp.textInfo.meshInfo[0].colors32;
			for (int i = 0; i < linkInfo.linkTextLength; i++)
			{
				TMP_CharacterInfo character = tmp.textInfo.characterInfo[linkInfo.linkTextfirstCharacterIndex + i];
				if (character.isVisible)
				{
					for (int vertex = 0; vertex < 4; vertex++)
					{
						colors[character.vertexIndex + vertex] = color;
					}
				}
			}
			tmp.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);
		}
	}
}
