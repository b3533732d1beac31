using Menu.constant;
using Menu.model.xml;
using strange.extensions.command.impl;
using UnityEngine;

namespace Menu.command
{
    /// <summary>
    /// Mutes or unmutes one kind of sound: the prefs keep 0 for muted and 1 for enabled.
    /// </summary>
    public class MuteConfigCommand : Command
    {
        [Inject]
        public VolumeType type { get; set; }

        [Inject]
        public bool mute { get; set; }

        public override void Execute()
        {
            PlayerPrefs.SetFloat(type == VolumeType.SFX ? HellinkConfig.PLAYERPREFS_ENABLESFX : HellinkConfig.PLAYERPREFS_ENABLEMUSIC, mute ? 0 : 1);
            PlayerPrefs.Save();
            Singleton<MusicManager>.Instance.UpdateAllVolumes();
        }
    }
}
