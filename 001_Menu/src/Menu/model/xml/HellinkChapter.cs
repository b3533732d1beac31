/*
 * Plain data record for one chapter, filled from the config XML. For Id 3 and Type G1, ToString
 * gives "Chapter3_G1".
 */
using System;
using Menu.constant;

namespace Menu.model.xml
{
	public class HellinkChapter
	{
		public GameModeType Type;
		public string XmlFile = "";
		public string DialogXmlFile;
		public uint Id;
		public bool IsSavePoint;
		public uint ChapterSection;
		public bool IsLastChapter;
		public int StorySoFarId = -1;
		public float FadeOutSpeed;
		public float WaitTimeAfterFadeOut;
		public string ChapterTitle = "Pas de partie sauvegardée";
		
		public override string ToString ()
		{
			return "Chapter" + Id + "_" + Type.ToString();
		}
	}
}
