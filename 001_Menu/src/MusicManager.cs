/*
 * Plays looping music on two AudioSource channels and one-shot sound effects, loading clips from
 * Resources through a path cache. Awake fills the effect table and creates both channels; start,
 * stop and mute calls then run fade coroutines, and each channel keeps at most one fade because
 * assigning its FadeRoutine stops the previous one. Music volume is MaxMusicVolume times the music
 * settings read from PlayerPrefs, times PauseMusicVolumeMultiplier while the pause level is set;
 * effects use the effect settings only.
 */
using Menu.model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : Singleton<MusicManager>
{
    protected MusicManager() { }

    #region Member
    /// <summary>
    /// Effect clips keyed by sound; an entry is null when its asset could not be loaded.
    /// </summary>
    Dictionary<SoundsEnum, AudioClip> _internalDic = null;
    /// <summary>
    /// Builds the table on first read if Awake has not run yet; _initSounds also creates the music
    /// channels.
    /// </summary>
    Dictionary<SoundsEnum, AudioClip> _sounds
    {
        get
        {
            if (_internalDic == null)
            {
                _initSounds();
            }
            return _internalDic;
        }
    }
    #endregion

    #region Sound
    /// <summary>
    /// Set by StartMusic; cleared only by an unfaded StopMusic or by a fade out that leaves the
    /// other channel silent.
    /// </summary>
    public bool IsPlayingMusic = false;
    /// <summary>
    /// Default fade times in seconds, used when fadeTime is 0; fades move volume by 1/fadeTime per
    /// second, so 0.015 gives about 67 per second and 0.1 gives 10.
    /// </summary>
    float speedFadeIn = 0.015f;
    float speedFadeOut = 0.1f;
    private const float MaxMusicVolume = 0.8f;
    private const float PauseMusicVolumeMultiplier = 0.2f;
    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a missing key, so both keys must be set for any music to
    /// be heard; settings 1 and 0.5 give a factor of 0.5.
    /// </summary>
    private float MusicVolumeConfigMultiplier => PlayerPrefs.GetFloat("EnableMusic") * PlayerPrefs.GetFloat("MusicVolume");
    private float SfxVolumeConfigMultiplier => PlayerPrefs.GetFloat("EnableSFX") * PlayerPrefs.GetFloat("SFXVolume");

    /// <summary>
    /// Exactly two channels, index 0 and 1; other indexes throw, and FadeOutMusic reaches the other
    /// channel as 1 - channel.
    /// </summary>
    private List<MusicChannel> MusicChannels;

    private bool m_IsPauseVolume = false;
    #endregion

    #region Init
    void Awake()
    {
        _initSounds();
    }

    #endregion

    #region Method
    #region Music Channel
    /// <summary>
    /// Unmuting fades in only a channel that is muted, so unmuting a playing channel does nothing;
    /// muting starts a fade out even on a channel already muted.
    /// </summary>
    public void Mute(bool bMute, int channel, float fadeTime = 0)
    {
        Debug.Log("<color=green>Mute channel : " + channel + " == " + bMute + "</color>");
        if (!bMute && MusicChannels[channel].Source.mute)
        {
            MusicChannels[channel].FadeRoutine = StartCoroutine(FadeInMusic(channel, fadeTime));
        }
        else if(bMute)
        {
            MusicChannels[channel].FadeRoutine = StartCoroutine(FadeOutMusic(channel, fadeTime));
        }
    }

    /// <summary>
    /// Only channels 0 and 1 are started and any other value is silently ignored; fadeTime and
    /// fadeIn come in the opposite order to StartMusic.
    /// </summary>
    public void LaunchMusic(string path, int channel = 0, float fadeTime = 0, bool fadeIn = true)
    {
        if (channel == 1)
        {
            StartMusic(path, 1, fadeIn, fadeTime);
        }
        else if (channel == 0)
        {
            StartMusic(path, 0, fadeIn, fadeTime);
        }
    }

    /// <summary>
    /// With fadeIn the coroutine runs its first step at once, dropping the volume to 0 and unmuting
    /// before a frame is heard. With fadeIn false the mute flag is left as it is, so a channel
    /// muted by an earlier fade out stays silent.
    /// </summary>
    public void StartMusic(string path, int channel = 0, bool fadeIn = true, float fadeTime = 0)
    {
        IsPlayingMusic = true;
        MusicChannels[channel].Source.loop = true;
        MusicChannels[channel].Source.clip = LoadSound(path);
        MusicChannels[channel].Source.volume = (MaxMusicVolume * MusicVolumeConfigMultiplier);
        Debug.Log("<color=green>playing channel " + channel + "</color>");
        MusicChannels[channel].Source.Play();

        if (fadeIn)
        {
            MusicChannels[channel].FadeRoutine = StartCoroutine(FadeInMusic(channel, fadeTime));
        }
    }

    /// <summary>
    /// Stops at once without fading and leaves mute, TargetVolume and IsPlayingMusic unchanged.
    /// </summary>
    public void StopMusic(int channel)
    {
        if (MusicChannels[channel].Source.isPlaying)
        {
            MusicChannels[channel].Source.Stop();
        }
    }

    public void StopMusic(bool fadeOut = true, string path = null)
    {
        if (fadeOut)
        {
            Debug.Log("<color=green>Stop all Music : fade out</color>");
            // Channel 0's fade starts the follow-up music once it has faded out.
            MusicChannels[0].FadeRoutine = StartCoroutine(FadeOutMusic(0, 0, path));
            // Channel 1 gets no path, so at most one follow-up track starts, on channel 0.
            MusicChannels[1].FadeRoutine = StartCoroutine(FadeOutMusic(1));
        }
        else
        {
            Debug.Log("<color=green>Stop all Music : no fade</color>");
            MusicChannels[0].Source.Stop();
            MusicChannels[1].Source.Stop();
            IsPlayingMusic = false;
            if (path != null)
            {
                StartMusic(path);
            }
        }
    }
    #endregion

    #region Sound

    /// <summary>
    /// Throws KeyNotFoundException for a sound missing from the table built in _initSounds; a null
    /// entry only logs a warning.
    /// </summary>
    public void LaunchSound(SoundsEnum soundToPlay)
    {
        if (_sounds[soundToPlay] == null)
        {
            Debug.LogWarning("Sound : " + soundToPlay.ToString() + " was not loaded, probably because it's not in asset folder");
            return;
        }
        // The effect level is 1 times the effect settings, so it is 0 if either PlayerPrefs key is
        // missing.
        SoundAudio.PlayOneShot(_sounds[soundToPlay], 1f * SfxVolumeConfigMultiplier);
    }

    public void LaunchSound(string path)
    {
        SoundAudio.PlayOneShot(LoadSound(path), 1f * SfxVolumeConfigMultiplier);
    }

    #endregion

    #region Coroutine

    /// <summary>
    /// Volume rises by 1/fadeTime per second, so fadeTime is the time for a full 0 to 1 ramp, not
    /// the fade's length: fadeTime 2 with a target of 0.4 gives 0.5 per second and about 0.8
    /// seconds.
    /// </summary>
    private IEnumerator FadeInMusic(int channel = 0, float fadeTime = 0)
    {
        if (fadeTime == 0)
        {
            fadeTime = speedFadeIn;
        }
        fadeTime = (1 / fadeTime);
        Debug.Log("<Color=blue>FadeIn channel : " + channel + "</Color>");
        MusicChannels[channel].TargetVolume = MaxMusicVolume * MusicVolumeConfigMultiplier;
        MusicChannels[channel].Source.volume = 0f;
        MusicChannels[channel].Source.mute = false;
        // The target is reread each frame, so SetNormalMaxVolume setting volume to the target ends
        // this loop early; a target of 0 skips it.
        while (MusicChannels[channel].Source.volume < MusicChannels[channel].TargetVolume)
        {
            MusicChannels[channel].Source.volume += fadeTime * Time.deltaTime;
            yield return null;
        }

        MusicChannels[channel].Source.volume = MusicChannels[channel].TargetVolume;
    }

    /// <summary>
    /// Starts from the full unpaused level rather than the current volume: with settings 1 and 1 it
    /// falls from 0.8 at 10 per second, about 0.08 seconds by default.
    /// </summary>
    private IEnumerator FadeOutMusic(int channel = 0, float fadeTime = 0, String path = "")
    {
        if (fadeTime == 0)
        {
            fadeTime = speedFadeOut;
        }
        fadeTime = (1 / fadeTime);
        Debug.Log("<Color=blue>FadeOut channel : " + channel + "</Color>");
        // A target of 0 tells SetPauseMaxVolume to let this fade finish.
        MusicChannels[channel].TargetVolume = 0f;
        MusicChannels[channel].Source.volume = (MaxMusicVolume * MusicVolumeConfigMultiplier);

        while (MusicChannels[channel].Source.volume > 0f)
        {
            MusicChannels[channel].Source.volume -= fadeTime * Time.deltaTime;
            yield return null;
        }

        MusicChannels[channel].Source.volume = 0f;
        // The source keeps playing silently, so Mute(false) can fade it back in.
        MusicChannels[channel].Source.mute = true;
        // Still playing while the other channel plays unmuted.
        IsPlayingMusic = MusicChannels[1 - channel].Source.isPlaying && !MusicChannels[1 - channel].Source.mute;
        if (!String.IsNullOrEmpty(path))
        {
            // When this routine is channel 0's FadeRoutine, StartMusic's new fade replaces and
            // stops it, so nothing may follow this call.
            StartMusic(path);
        }
    }
    #endregion

    #region Private

    /// <summary>
    /// Caches each lookup by path, null results included, so a missing asset is asked of Resources
    /// once but warned about on every call; returns null on failure.
    /// </summary>
    private AudioClip LoadSound(string path)
    {
        try
        {
            AudioClip clip;
            if (_loadedClips.ContainsKey(path))
            {
                clip = _loadedClips[path];
            }
            else
            {
                clip = Resources.Load<AudioClip>(path);
                _loadedClips[path] = clip;
            }

            if(clip != null)
            {
                return clip;
            }
            else
            {
                Debug.LogWarning("Asset not found : " + path);
            }
        }
        catch (NullReferenceException e)
        {
            Debug.LogWarning("Asset not loaded" + e.ToString() + "\n Path : " + path);
        }
        return null;
    }

    /// <summary>
    /// Every clip goes through LoadSound, so entries sharing a path, such as G1_Victory and
    /// G1_FinNiveau_Anim, get the same cached clip; the initializer adds keys, so a repeated key
    /// throws ArgumentException.
    /// </summary>
    private void _initSounds()
    {
        _internalDic = new Dictionary<SoundsEnum, AudioClip>()
        {
            //Global
            {SoundsEnum.G0_Affichage_Dialogue, LoadSound("Sound/G0/G0_AffichageDialogue") },
            {SoundsEnum.G0_MES_Choc, LoadSound("Sound/G0/G0_MES_Choc") },
            {SoundsEnum.G0_MES_SurpriseLegere, LoadSound("Sound/G0/G0_MES_SurpriseLegere") },
            {SoundsEnum.G0_MES_SurpriseDramatique, LoadSound("Sound/G0/G0_MES_SurpriseDramatique") },
            {SoundsEnum.G0_MES_PorteOuverture, LoadSound("Sound/G0/G0_MES_PorteOuverture") },
            {SoundsEnum.G0_MES_PorteFermeture, LoadSound("Sound/G0/G0_MES_PorteFermeture") },
            {SoundsEnum.G0_MES_Course, LoadSound("Sound/G0/G0_MES_Course") },
            {SoundsEnum.G0_MES_Clavier, LoadSound("Sound/G0/G0_MES_Clavier") },
            {SoundsEnum.G0_HeroineMetELux, LoadSound("Sound/G0/G0_HeroineMetELux") },
            {SoundsEnum.G0_HeroineMetELux_part1, LoadSound("Sound/G0/G0_HeroineMetELux_part1") },
            {SoundsEnum.G0_HeroineMetELux_part2, LoadSound("Sound/G0/G0_HeroineMetELux_part2") },
            {SoundsEnum.G0_MenuPauseOuverture, LoadSound("Sound/G0/G0_MenuPauseOuverture") },

            //Game1
            {SoundsEnum.G1_LancementGameplay_Part1, LoadSound("Sound/G1/G1_LancementGameplay_part1") },
            {SoundsEnum.G1_LancementGameplay_Part2, LoadSound("Sound/G1/G1_LancementGameplay_part2") },
            {SoundsEnum.G1_OuvertureDocument, LoadSound("Sound/G1/G1_OuvertureDocument") },
            {SoundsEnum.G1_OuvertureGeneralSpecialise, LoadSound("Sound/G1/G1_OuvertureGeneralSpecialise") },
            {SoundsEnum.G1_Echec_MotNonValide, LoadSound("Sound/G1/G1_Echec_MotNonValide") },
            {SoundsEnum.G1_Echec_MauvaisePrecision, LoadSound("Sound/G1/G1_Echec_MauvaisePrecision") },
            {SoundsEnum.G1_Reussite_BonnePrecision, LoadSound("Sound/G1/G1_Reussite_BonnePrecision") },
            {SoundsEnum.G1_FermetureGeneralSpecialise, LoadSound("Sound/G1/G1_FermetureGeneralSpecialise") },
            {SoundsEnum.G1_ComboCassage, LoadSound("Sound/G1/G1_ComboCassage") },
            {SoundsEnum.G1_Reussite_DernierMot, LoadSound("Sound/G1/G1_Reussite_DernierMot")  },
            {SoundsEnum.G1_FinNiveau_Anim, LoadSound("Sound/G1/G1_FinNiveau_Anim") },
            {SoundsEnum.G1_ExitG1, LoadSound("Sound/G1/G1_ExitG1") },
            {SoundsEnum.G1_Victory, LoadSound("Sound/G1/G1_FinNiveau_Anim") },

            //Game2
            {SoundsEnum.G2_LancementGameplay_Part1, LoadSound("Sound/G2/G2_LancementGameplay_part1") },
            {SoundsEnum.G2_LancementGameplay_Part2, LoadSound("Sound/G2/G2_LancementGameplay_part2") },
            {SoundsEnum.G2_NouvelArticle, LoadSound("Sound/G2/G2_NouvelArticle") },
            {SoundsEnum.G2_ChangementArticle, LoadSound("Sound/G2/G2_ChangementArticle") },
            {SoundsEnum.G2_OuvertureOngletRegle, LoadSound("Sound/G2/G2_OuvertureOngletRegle") },
            {SoundsEnum.G2_ParagrapheSelection, LoadSound("Sound/G2/G2_ParagrapheSelection") },
            {SoundsEnum.G2_SelectionRegle, LoadSound("Sound/G2/G2_SelectionRegle") },
            {SoundsEnum.G2_SelectionRegle_Erreur, LoadSound("Sound/G2/G2_SelectionRegle_Erreur") },
            {SoundsEnum.G2_RechercheOuverture, LoadSound("Sound/G2/G2_RechercheOuverture") },
            {SoundsEnum.G2_FenetreFermer, LoadSound("Sound/G2/G2_FenetreFermer") },
            {SoundsEnum.G2_Reussite_Incoherence_Part1, LoadSound("Sound/G2/G2_Reussite_Incoherence_part1") },
            {SoundsEnum.G2_Reussite_IncoherenceMineure_Part2, LoadSound("Sound/G2/G2_Reussite_IncoherenceMineure_part2") },
            {SoundsEnum.G2_Reussite_IncoherenceMajeure_Part2, LoadSound("Sound/G2/G2_Reussite_IncoherenceMajeure_part2") },
            {SoundsEnum.G2_Echec_MauvaiseRegle, LoadSound("Sound/G2/G2_Echec_MauvaiseRegle") },
            {SoundsEnum.G2_FinNiveau_Anim, LoadSound("Sound/G2/G2_FinNiveau_Anim") },
            {SoundsEnum.G2_ExitG2, LoadSound("Sound/G2/G2_ExitG2") },
            {SoundsEnum.G2_HintClic, LoadSound("Sound/G2/G2_HintClic") },
            {SoundsEnum.G2_ClaquementDoigts, LoadSound("Sound/G2/G2_ClaquementDoigts") },

            //Menu
            {SoundsEnum.Menu_Highlight, LoadSound("Sound/Menu/Menu_Highlight") },
            {SoundsEnum.Menu_Retour, LoadSound("Sound/Menu/Menu_Retour") },
            {SoundsEnum.Menu_Validation, LoadSound("Sound/Menu/Menu_Validation") },
            {SoundsEnum.Menu_ValidationFinale, LoadSound("Sound/Menu/Menu_ValidationFinale") },
        };

        // Both channels share this GameObject; each adds its own AudioSource the first time Source
        // is read.
        MusicChannels = new List<MusicChannel>()
        {
            new MusicChannel(gameObject, this),
            new MusicChannel(gameObject, this)
        };
    }
    #endregion

    #region Pause Music Methodes

    /// <summary>
    /// Sets the full level on both channels immediately; running fades are not stopped, and a fade
    /// out carries on down from the new level.
    /// </summary>
    public void SetNormalMaxVolume()
    {
        m_IsPauseVolume = false;
        int i = 0;
        foreach (MusicChannel mc in MusicChannels)
        {
            Debug.Log("[Before] Music volume of channel " + i + " = " + mc.Source.volume);
            mc.TargetVolume = MaxMusicVolume * MusicVolumeConfigMultiplier;
            mc.Source.volume = mc.TargetVolume;
            Debug.Log("[After] Music volume of channel " + i + " = " + mc.Source.volume);
            ++i;
        }
    }

    /// <summary>
    /// Example: settings 1 and 1 give 0.8 × 0.2 = 0.16 on each channel.
    /// </summary>
    public void SetPauseMaxVolume()
    {
        m_IsPauseVolume = true;
        int i = 0;
        foreach (MusicChannel mc in MusicChannels)
        {
            // Setting null stops a running fade in, so it cannot overwrite the volume set below; a
            // fade out (target 0) goes on, so its channel still ends muted.
            if (mc.TargetVolume != 0f)
            {
                mc.FadeRoutine = null;
            }
            Debug.Log("[Before] Music volume of channel " + i + " = " + mc.Source.volume);
            mc.TargetVolume = MaxMusicVolume * MusicVolumeConfigMultiplier * PauseMusicVolumeMultiplier;
            mc.Source.volume = mc.TargetVolume;
            Debug.Log("[After] Music volume of channel " + i + " = " + mc.Source.volume);
            ++i;
        }
    }

    /// <summary>
    /// Leaves TargetVolume unchanged. Example: prefs 1 × 0.5 give 0.4, as in StartMusic, or a fifth
    /// of it during a pause.
    /// </summary>
    public void UpdateAllVolumes()
    {
        int i = 0;
        foreach (MusicChannel mc in MusicChannels)
        {
            Debug.Log("[Before] Music volume of channel " + i + " = " + mc.Source.volume);
            // Mute flags are not touched, so a channel muted by a fade out gets the new volume but
            // stays silent.
            mc.Source.volume = MaxMusicVolume * MusicVolumeConfigMultiplier * (m_IsPauseVolume ? PauseMusicVolumeMultiplier : 1f);
            Debug.Log("[After] Music volume of channel " + i + " = " + mc.Source.volume);
            ++i;
        }
    }
    #endregion

    #endregion

    #region Properties

    private Dictionary<string, AudioClip> _loadedClips = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Effect sources made by SoundAudio and never removed; music channel sources are not in this
    /// list, so effects never reuse them.
    /// </summary>
    private List<AudioSource> _soundSources = new List<AudioSource>();
    /// <summary>
    /// Returns the first pooled source that is not playing, otherwise adds and pools a new
    /// AudioSource on this GameObject.
    /// </summary>
    private AudioSource SoundAudio
    {
        get
        {
            foreach (AudioSource source in _soundSources)
            {
                if (!source.isPlaying)
                {
                    return source;
                }
            }

            AudioSource result = gameObject.AddComponent<AudioSource>();
            _soundSources.Add(result);
            return result;
        }
    }
    #endregion
}

/// <summary>
/// One music channel: its AudioSource, the level its fades aim for, and its running fade coroutine.
/// </summary>
public class MusicChannel
{
	private float _targetVolume;

	private AudioSource _source;
	private Coroutine _fadeRoutine;
	/// <summary>
	/// Host for the lazily added AudioSource; _behav must be the MonoBehaviour that started the
	/// fades, since its StopCoroutine ends them.
	/// </summary>
	private GameObject _go;
	public MonoBehaviour _behav;

	public MusicChannel(GameObject go, MonoBehaviour behav)
	{
		_go = go;
		_behav = behav;
	}

	public float TargetVolume
	{
		get { return _targetVolume; }
		set { _targetVolume = value; }
	}

	public AudioSource Source
	{
		get
		{
			// Unity's null check also treats a destroyed AudioSource as null, so a new one is
			// added in its place.
			if (_source == null)
			{
				_source = _go.AddComponent<AudioSource>();
			}
			return _source;
		}
	}

	public Coroutine FadeRoutine
	{
		get { return _fadeRoutine; }
		// Stops the previous fade before storing the new one; assigning null only stops the
		// current fade.
		set
		{
			if (_fadeRoutine != null)
			{
				_behav.StopCoroutine(_fadeRoutine);
			}
			_fadeRoutine = value;
		}
	}
}
