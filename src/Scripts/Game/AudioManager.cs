/*
 * Central audio controller, kept across scenes as a singleton. Start spawns the general container
 * and applies saved mute settings to the master mixer. Scenes register their gym or fight
 * container through the Assign methods, and each call clears the other kind. Play requests go to
 * whichever container is set, and UI sounds fall back to the general container.
 * TransitionToSituation switches gym, music and fight mixer snapshots together, and
 * SetDiegeticReverb tunes the gym mixer to the current gym type.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : Singleton<AudioManager>
{
    //Context
    private bool isTutorial;

    //Prefs
    [HideInInspector]
    public int playerPrefsIsMusicMuted;
    /// <summary>
    /// Like the music field above, this mirrors the stored pref: 0 means sound on and any other
    /// value means muted.
    /// </summary>
    [HideInInspector]
    public int playerPrefsIsSFXMuted;

    //Audio Containers
    private AudioContainerGym audioContainerGym;
    private AudioContainerFight audioContainerFight;

    [SerializeField]
    private GameObject audioContainerGeneralPrefab;
    private AudioContainerGeneral audioContainerGeneral;

    //Mixer Snapshots
    [Header("Audio Mixer Snapshots")]
    [SerializeField]
    private AudioMixerSnapshot ss_gym_introWithMusic;
    [SerializeField]
    private AudioMixerSnapshot ss_gym_mainGym;
    [SerializeField]
    private AudioMixerSnapshot ss_gym_menus;
    [SerializeField]
    private AudioMixerSnapshot ss_music_introWithMusic;
    [SerializeField]
    private AudioMixerSnapshot ss_music_mute;
    [SerializeField]
    private AudioMixerSnapshot ss_music_background;
    [SerializeField]
    private AudioMixerSnapshot ss_music_arena;
    [SerializeField]
    private AudioMixerSnapshot ss_fight_main;
    [SerializeField]
    private AudioMixerSnapshot ss_fight_menus;

    //Snapshot Group
    public AudioMixerGroup audioMixerGroupItem;
    public AudioMixer gymMixer;
    public AudioMixer masterMixer;

    //Items
    private GymItem gymItemCardio;
    private GymItem gymItemStrength;
    private GymItem gymItemMartial;

    private void Start()
    {
        // The container is created from a prefab rather than found in a scene, and it marks itself
        // DontDestroyOnLoad, so it follows this manager through scene loads.
        audioContainerGeneral = Instantiate(audioContainerGeneralPrefab).
            GetComponent<AudioContainerGeneral>();

        StartMasterMixer();

        DontDestroyOnLoad(gameObject);
    }

    private void StartMasterMixer()
    {
        // GetInt returns 0 for a key that was never set, so a first run starts with music and SFX
        // both unmuted.
        playerPrefsIsSFXMuted = PlayerPrefs.GetInt("SFXMute");
        playerPrefsIsMusicMuted = PlayerPrefs.GetInt("MusicMute");

        if (playerPrefsIsMusicMuted == 0)
        {
            // The mixer's exposed volume parameters get 0 when unmuted and -80 when muted. OnMusic
            // and OnSFX use the same pair of values.
            masterMixer.SetFloat("MusicVolume", 0);
        }
        else
        {
            masterMixer.SetFloat("MusicVolume", -80);
        }

        if (playerPrefsIsSFXMuted == 0)
        {
            masterMixer.SetFloat("SFXVolume", 0);
        }
        else
        {
            masterMixer.SetFloat("SFXVolume", -80);
        }
    }

    public void SetDiegeticReverb()
    {
        // Needs the gym manager to have a loaded gym and player. Reverb rises with gym size and
        // setting, from 5 for a small basement to 50 for a big city. Any other type leaves the
        // current value untouched.
        switch (Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType)
        {
            case GymPrefabType.SmallBasement:
                gymMixer.SetFloat("DiegeticReverb", 5);
                break;

            case GymPrefabType.MediumBasement:
                gymMixer.SetFloat("DiegeticReverb", 10);
                break;

            case GymPrefabType.BigBasement:
                gymMixer.SetFloat("DiegeticReverb", 15);
                break;

            case GymPrefabType.SmallSuburban:
                gymMixer.SetFloat("DiegeticReverb", 25);
                break;

            case GymPrefabType.MediumSuburban:
                gymMixer.SetFloat("DiegeticReverb", 30);
                break;

            case GymPrefabType.BigSuburban:
                gymMixer.SetFloat("DiegeticReverb", 35);
                break;

            case GymPrefabType.SmallCity:
                gymMixer.SetFloat("DiegeticReverb", 40);
                break;

            case GymPrefabType.MediumCity:
                gymMixer.SetFloat("DiegeticReverb", 45);
                break;

            case GymPrefabType.BigCity:
                gymMixer.SetFloat("DiegeticReverb", 50);
                break;
        }
    }
    public void AssignAudioContainerFight(AudioContainerFight _fi)
    {
        // Keeps the first container it receives, and a later one is ignored while the current one
        // exists. A destroyed container compares equal to null under Unity's operator, so it does
        // get replaced.
        if (audioContainerFight == null)
        {
            if (_fi != null)
            {
                audioContainerFight = _fi;
            }
        }

        // Clearing the gym container makes UIPlayOneShot fall back to the general container during
        // a fight.
        if(audioContainerGym)
        {
            audioContainerGym = null;
        }
    }

    public void AssignAudioContainerGym(AudioContainerGym _gy = null)
    {
        if (audioContainerGym == null)
        {
            if (_gy == null)
            {
                // With no argument, the container is taken from the current gym in
                // GymDesignManager.
                audioContainerGym = Singleton<GymDesignManager>.Instance.CurrentGym.GetAudioContainer();
            }
            else
            {
                audioContainerGym = _gy;
            }
        }

        // Clearing the fight container silences SFXPlayOneShot until another fight container is
        // assigned.
        if (audioContainerFight)
        {
            audioContainerFight = null;
        }
    }

    public void OnMusic()
    {
        // Toggles rather than sets: a muted state becomes unmuted and vice versa. It writes the
        // pref, then reads it back into the field.
        if (playerPrefsIsMusicMuted != 0)
        {
            masterMixer.SetFloat("MusicVolume", 0);
            PlayerPrefs.SetInt("MusicMute", 0);
            playerPrefsIsMusicMuted = PlayerPrefs.GetInt("MusicMute");
        }
        else
        {
            masterMixer.SetFloat("MusicVolume", -80);
            PlayerPrefs.SetInt("MusicMute", 1);
            playerPrefsIsMusicMuted = PlayerPrefs.GetInt("MusicMute");
        }
    }

    public void OnSFX()
    {
        if (playerPrefsIsSFXMuted != 0)
        {
            masterMixer.SetFloat("SFXVolume", 0);
            PlayerPrefs.SetInt("SFXMute", 0);
            playerPrefsIsSFXMuted = PlayerPrefs.GetInt("SFXMute");
        }
        else
        {
            masterMixer.SetFloat("SFXVolume", -80);
            PlayerPrefs.SetInt("SFXMute", 1);
            playerPrefsIsSFXMuted = PlayerPrefs.GetInt("SFXMute");
        }
    }

	/// <summary>
	/// The gym container plays gym UI sounds and forwards the rest to the general container.
	/// Without a gym container the general one plays directly, and with neither nothing plays.
	/// </summary>
	public void UIPlayOneShot(UIOneShots myGroup)
	{
        if(audioContainerGym)
        {
            audioContainerGym.PlayOneShot(myGroup, audioContainerGeneral);
        }
        else if (audioContainerGeneral)
        {
            audioContainerGeneral.PlayOneShot(myGroup);
        }
    }

    public void SFXPlayOneShot(FightOneShots myGroup)
    {
        if(audioContainerFight)
        {
            audioContainerFight.PlayOneShot(myGroup);
        }
    }

	public void TransitionToSituation(AudioSituation mySnapshot)
	{
        // Read on every call, so snapshots follow the tutorial state at the moment of the
        // transition.
        isTutorial = Singleton<TutorialManager>.Instance.isTutorial;

        switch (mySnapshot)
		{
            case (AudioSituation.INTROWITHMUSIC):
                // In tutorial mode the intro, main gym and menu situations all use the main gym
                // and intro music snapshots, while FIGHT and FIGHTMENUS ignore the flag.
                // TransitionTo times are in seconds.
                if (isTutorial)
                {
                    ss_gym_mainGym.TransitionTo(3);
                    ss_music_introWithMusic.TransitionTo(3);
                }
                else
                {
                    ss_gym_mainGym.TransitionTo(3);
                    ss_music_introWithMusic.TransitionTo(3);
                }
                break;

            case (AudioSituation.MAINGYM):
                if (isTutorial)
                {
                    ss_gym_mainGym.TransitionTo(3);
                    ss_music_introWithMusic.TransitionTo(3);
                }
                else
                {
                    ss_gym_introWithMusic.TransitionTo(5);
                    ss_music_mute.TransitionTo(5);
                }
                break;

            case (AudioSituation.MENUS):
                if (isTutorial)
                {
                    ss_gym_mainGym.TransitionTo(3);
                    ss_music_introWithMusic.TransitionTo(3);
                }
                else
                {
                    ss_gym_menus.TransitionTo(1);
                    ss_music_mute.TransitionTo(1);
                    ss_fight_menus.TransitionTo(1);
                }
                break;

            case (AudioSituation.FIGHT):
                ss_fight_main.TransitionTo(1);
                ss_music_arena.TransitionTo(1);
                break;

            case (AudioSituation.FIGHTMENUS):
                ss_fight_menus.TransitionTo(2);
                ss_music_background.TransitionTo(2);
                break;
        }
    }

    /// <summary>
    /// Returns null outside the gym, for example after a fight container has been assigned.
    /// </summary>
    public AudioClip GetItemClip(AudioItemGroup itemGroup)
    {
        if (audioContainerGym)
        {
            return audioContainerGym.GetItemClip(itemGroup);
        }
        return null;
    }
}
