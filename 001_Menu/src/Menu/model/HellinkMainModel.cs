/*
 * Menu application model: it loads the saved configuration, answers chapter lookups, applies
 * resolution and record updates, and broadcasts the config through injected signals. configSignal
 * and contextView must be injected before Initialize runs. CurrentChapterId lives only in memory,
 * with -1 for none, while SaveChapterId is kept in the config file.
 */
using UnityEngine;
using Menu.model.xml;
using MenuConstants = Menu.constant;
using MenuSignals = Menu.signals.mediate;
using CrossContextSignals = Menu.signals.crosscontext;


namespace Menu.model
{
	public class HellinkMainModel : IMainModel
	{
		public HellinkConfig config;
		public HellinkConfig Config { get { return config; } }

		[Inject]
		public MenuSignals.ConfigSignal configSignal{ get; set;}

		[Inject]
		public CrossContextSignals.WinGameSignal winGameSignal{ get; set;}

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView {get;set;}

		/// <summary>
		/// The config is loaded before it is dispatched. The context view is registered with
		/// HellinkCameras, which also sets MenuCamera, and the device identifier becomes the
		/// analytics player name.
		/// </summary>
		public void Initialize()
		{
			config = HellinkConfig.Load();
			HellinkCameras.MenuContextView = this.contextView;
			configSignal.Dispatch(config);
			Common.analytics.HA.I.SetPlayerName(SystemInfo.deviceUniqueIdentifier);
		}

		/// <summary>
		/// With the file deleted, Initialize reloads the bundled default config.
		/// </summary>
		public void ResetConfig()
		{
			HellinkConfig.DeleteConfig();
			this.Initialize ();
		}

		public Resolution Resolution
		{
			get
			{
				return Screen.currentResolution;
			}
			// Always switches to fullscreen and then persists the chosen value, since
			// Screen.currentResolution only reflects the change from a later frame.
			set
			{
				Screen.SetResolution(value.width, value.height, true);
				saveConfig(value);
			}
		}

		private int currentChapter = -1;

		public int CurrentChapterId
		{
			get
			{
				return currentChapter;
			}
			set
			{
				currentChapter = value;
			}
		}

		public int SaveChapterId
		{
			get
			{
				return config.CurrentChapter;
			}
			set
			{
				config.CurrentChapter = value;
				config.Save();
				configSignal.Dispatch(config);
			}
		}


		
		public MenuConstants.ScreenType CurrentScreen{ get; set; }

		/// <summary>
		/// Returns null when no chapter has the id, as for -1.
		/// </summary>
		public HellinkChapter GetChapter(int id)
		{
			
			return config.Chapters.Find(i => i.Id == id);
		}

		public HellinkChapter GetCurrentChapter()
		{
			return GetChapter(CurrentChapterId);
		}

		public int ChapterCount
		{
			get
			{
				return Config.Chapters.Count;
			}
		}
		
		#region savemethods
		
		/// <summary>
		/// For example, 1920 and 1080 are stored as "1920x1080", the form
		/// ResolutionComboView.valueChanged splits on 'x'.
		/// </summary>
		private void saveConfig(Resolution resolution)
		{
			Config.Resolution = resolution.width.ToString() + "x" + resolution.height.ToString();

			Config.Save();
			
			configSignal.Dispatch(Config);
		}
		#endregion


		public void WinGame()
		{
			winGameSignal.Dispatch();
		}


		/// <summary>
		/// Saves only when the new score beats the stored one.
		/// </summary>
		public void UpdateMaxG1Score(int value)
		{
			if(Config.MaxScoreG1 < value)
			{
				Debug.Log("Updating max G1 score to " + value);
				Config.MaxScoreG1 = value;
				Config.Save();
			}
		}



		/// <summary>
		/// Saves only when the new time is lower than the stored one.
		/// </summary>
		public void UpdateMinG2Time(float value)
		{
			if(Config.MinTimeG2 > value)
			{
				Debug.Log("Updating min G2 time to " + value);
				Config.MinTimeG2 = value;
				Config.Save();
			}
		}

		/// <summary>
		/// Saves only when the new error count is lower than the stored one.
		/// </summary>
		public void UpdateMaxG2Errors(int value)
		{
			if(Config.MaxErrorsG2 > value)
			{
				Debug.Log("Updating max errors G2 to " + value);
				Config.MaxErrorsG2 = value;
				Config.Save();
			}
		}

		public void EndG0Sequence()
		{
			Debug.Log("End G0 Sequence");
			this.winGameSignal.Dispatch();
		}


		/// <summary>
		/// G0 and StorySoFar share one scene id, and types without a case return -1.
		/// </summary>
		public int GetSceneId(MenuConstants.GameModeType type)
		{
			switch (type) {
			case MenuConstants.GameModeType.G0:
			case MenuConstants.GameModeType.StorySoFar:
				return 2;
			case MenuConstants.GameModeType.G1:
				return 3;
			case MenuConstants.GameModeType.G2:
				return 4;
			case MenuConstants.GameModeType.G1Tuto:
				return 5;
			case MenuConstants.GameModeType.G2Tuto:
				return 6;
			default:
				return -1;
			}
		}

		public bool IsInDialog
		{
			get
			{
				if(CurrentChapterId == -1)
					return false;

				return (GetCurrentChapter() != null && GetCurrentChapter().Type == MenuConstants.GameModeType.G0);
			}
		}

		/// <summary>
		/// The &amp;&amp; chain stops at -1 or at a chapter marked last, before it fetches the
		/// chapter with the next id.
		/// </summary>
		public bool IsNextChapterG0
		{
			get
			{
				return CurrentChapterId > -1 && !GetCurrentChapter().IsLastChapter && GetChapter(CurrentChapterId + 1).Type == MenuConstants.GameModeType.G0;
			}
		}

		public HellinkChapter ForceNextChapter { get; set; }

		private int _tutoSceneId = -1;
		public int TutoSceneId{get{return _tutoSceneId;}set{_tutoSceneId = value;}}

		public MenuConstants.GameFlowType FlowType { get; set;}
	}
}
