/*
 * Tutorial step that starts a clip through MusicManager, as music when _isMusic is set and
 * otherwise as a sound. It advances at once without waiting for playback to end.
 */
using UnityEngine;

namespace Common.tutorial.actions
{
	public class PlaySoundAction : IAction
	{
	    private string _soundToPlay;
	    private bool _isMusic;
	    public PlaySoundAction(string soundToPlay,bool isMusic)
	    {
	        _soundToPlay = soundToPlay;
	        _isMusic = isMusic;
	    }
		public void Execute ()
		{
		    if (_isMusic)
		    {
                MusicManager.Instance.LaunchMusic(_soundToPlay);
            }
		    else
		    {  
		        MusicManager.Instance.LaunchSound(_soundToPlay);
            }

		    TutorialActions.NextActionHolder();
		}

	    public GameObject CurrentClickable
	    {
	        get { return null; }
	    }
	}
}
