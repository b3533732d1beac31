/*
 * Game configuration serialized as XML: the chapter list, resolution choices, saved chapter and
 * best scores, plus accessors over audio settings kept in PlayerPrefs. Load first seeds missing
 * PlayerPrefs defaults, then reads the saved file from the persistent data path. If that file is
 * absent, it reads the bundled XML/MainConfig resource instead. Save overwrites that file and
 * DeleteConfig removes it, so the next Load returns the bundled defaults.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;
using System.IO;
using System.Text;
using Menu.constant;

namespace Menu.model.xml
{
	public class HellinkConfig
	{
		public const string PLAYERPREFS_ENABLEMUSIC = "EnableMusic";
		public const string PLAYERPREFS_MUSICVOLUME = "MusicVolume";
		public const string PLAYERPREFS_ENABLESFX = "EnableSFX";
		public const string PLAYERPREFS_SFXVOLUME = "SFXVolume";
		public const string PLAYERPREFS_ISWEAKANONYM = "UseAnalytics";
		public const string PLAYERPREFS_AIDECURSEUR = "AideCurseur";
		public const string PLAYERPREFS_STORYSOFAR = "StorySoFar";
		public const string PLAYERPREFS_HASBEENASKEDANALYTICS = "HasBeenAskedAnalytics";

		[XmlArray("Chapters")]
		[XmlArrayItem("Chapter")]
		public List<HellinkChapter> Chapters = new List<HellinkChapter>();

		[XmlArray("AvailableResolutions")]
		[XmlArrayItem("Resolution")]
		public List<string> AvailableResolutions = new List<string>();

		public string Resolution;
		/// <summary>
		/// -1 marks that no chapter has been saved.
		/// </summary>
		public int CurrentChapter = -1;
		public int MaxScoreG1;
		public float MinTimeG2;
		public float MaxErrorsG2;

		/// <summary>
		/// VolumeType values without a case return 0.
		/// </summary>
		public float GetVolume(VolumeType volumeType)
		{
			switch (volumeType)
			{
			case VolumeType.SFX:
				return PlayerPrefs.GetFloat(PLAYERPREFS_SFXVOLUME);
			case VolumeType.Music:
				return PlayerPrefs.GetFloat(PLAYERPREFS_MUSICVOLUME);
			}
			
			return 0;
		}
		
		/// <summary>
		/// Mute flags are stored as floats, where 0 means muted. Load seeds them to 1, which is not
		/// muted.
		/// </summary>
		public bool GetMute(VolumeType volumeType)
		{
			switch (volumeType)
			{
			case VolumeType.SFX:
				return PlayerPrefs.GetFloat(PLAYERPREFS_ENABLESFX) == 0;
			case VolumeType.Music:
				return PlayerPrefs.GetFloat(PLAYERPREFS_ENABLEMUSIC) == 0;
			}
			
			return false;
		}

		/// <summary>
		/// append false truncates any earlier file, so each save replaces the whole config.
		/// </summary>
		public void Save()
		{
			var filePath = Path.Combine(Application.persistentDataPath, "hellink-main-config.xml");
			
			Debug.Log("Saving XML COnfig to " + filePath);
			
			var serializer = new XmlSerializer(typeof(HellinkConfig));
			bool append = false;
			Encoding encoding = Encoding.UTF8;
			using (StreamWriter stream = new StreamWriter(filePath, append, encoding))
			{
				serializer.Serialize(stream, this);
			}
		}

		/// <summary>
		/// Only the music, SFX, story-so-far and analytics keys get defaults here. The cursor-help
		/// and asked-analytics keys are left unset.
		/// </summary>
		public static HellinkConfig Load()
		{
			if (!PlayerPrefs.HasKey(PLAYERPREFS_ENABLEMUSIC))
				PlayerPrefs.SetFloat(PLAYERPREFS_ENABLEMUSIC, 1);
			
			if (!PlayerPrefs.HasKey(PLAYERPREFS_ENABLESFX))
				PlayerPrefs.SetFloat(PLAYERPREFS_ENABLESFX, 1);
			
			if (!PlayerPrefs.HasKey(PLAYERPREFS_MUSICVOLUME))
				PlayerPrefs.SetFloat(PLAYERPREFS_MUSICVOLUME, 1);
			
			if (!PlayerPrefs.HasKey(PLAYERPREFS_SFXVOLUME))
				PlayerPrefs.SetFloat(PLAYERPREFS_SFXVOLUME, 1);

			if (!PlayerPrefs.HasKey(PLAYERPREFS_STORYSOFAR))
				PlayerPrefs.SetInt(PLAYERPREFS_STORYSOFAR, 1);

			if (!PlayerPrefs.HasKey(PLAYERPREFS_ISWEAKANONYM))
				PlayerPrefs.SetInt(PLAYERPREFS_ISWEAKANONYM, 0);

			
			PlayerPrefs.Save();


			// This path is built by concatenation while Save uses Path.Combine. Both must name the
			// same file for saved data to be found.
			var filePath = Application.persistentDataPath + "/hellink-main-config.xml";
			
			
			
			if (System.IO.File.Exists(filePath))
			{
				Debug.Log("[[[CONFIG]]] Loaded config from [" + filePath + "]");

				var serializer = new XmlSerializer(typeof(HellinkConfig));
				
				using (var stream = new FileStream(filePath, FileMode.Open))
				{	
					return serializer.Deserialize(stream) as HellinkConfig;					
				}
			}
			else
			{
				Debug.Log("[[[CONFIG]]] Tried to load config from [" + filePath + "] but could not find any, loading default");
                // Fallback used on a first run or after DeleteConfig.
                TextAsset textAsset = (TextAsset)Resources.Load("XML/MainConfig", typeof(TextAsset));
                return LoadFromText(textAsset.text);;
			}
		}

		public static HellinkConfig LoadFromText(string text)
		{
            var serializer = new XmlSerializer(typeof(HellinkConfig));

            return serializer.Deserialize(new StringReader(text)) as HellinkConfig;
        }

		public static void DeleteConfig()
		{
			var filePath = Application.persistentDataPath  + "/hellink-main-config.xml";
			if (System.IO.File.Exists(filePath))
			{
				System.IO.File.Delete(filePath);
			}
		}
	}
}
