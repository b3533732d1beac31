using Menu.constant;
using Menu.model.xml;
using strange.extensions.command.impl;
using UnityEngine;

namespace Menu.command
{
    /// <summary>
    /// Keeps the volume of one kind of sound in the player's prefs and applies it.
    /// </summary>
    public class ChangeConfigCommand : Command
    {
        [Inject]
        public VolumeType type { get; set; }

        [Inject]
        public float volume { get; set; }

        public override void Execute()
        {
            PlayerPrefs.SetFloat(type == VolumeType.SFX ? HellinkConfig.PLAYERPREFS_SFXVOLUME : HellinkConfig.PLAYERPREFS_MUSICVOLUME, volume);
            PlayerPrefs.Save();
            Singleton<MusicManager>.Instance.UpdateAllVolumes();
        }
    }
}
