using Menu.constant;
using Menu.model.xml;
using Menu.signals.control;
using Menu.view.go;
using UnityEngine;

namespace Common.message
{
	/// <summary>
	/// Warns, the first time the chapter list is asked for, that chapters played from it keep no
	/// progress: once the player validates the DiscardSave box, the list opens and the warning is
	/// not shown again.
	/// </summary>
	public class SaveWarningExplanation : Singleton<SaveWarningExplanation>
	{
		/// <summary>
		/// Waits for the answer of the DiscardSave box, which is not yet shown, hence inactive.
		/// </summary>
		public void DirtyChapterButtonHack(OpenScreenSignal openScreenSignal)
		{
			foreach (ValidBoxView box in Resources.FindObjectsOfTypeAll(typeof(ValidBoxView)))
			{
				if (box.Type == ValidBoxViewType.DiscardSave)
				{
					box.Validate.AddOnce(cancelled =>
					{
						if (!cancelled)
						{
							PlayerPrefs.SetInt(HellinkConfig.PLAYERPREFS_HASBEENASKEDANALYTICS, 1);
							PlayerPrefs.Save();
							openScreenSignal.Dispatch(ScreenType.Chapters0);
						}
					});
				}
			}
		}
	}
}
