/*
 * Plays gym-scene audio: interface one-shots, random background music and randomly timed street
 * ambience. Start binds three AudioSource components by their order on the object and starts an
 * endless ambience coroutine, while Update keeps music going. AudioManager routes UI events to
 * PlayOneShot, which plays most clips one frame later through a coroutine and passes groups it
 * does not handle to the general container. GetItemClip hands out per-category item clips.
 */
using System.Collections;
using UnityEngine;

public class AudioContainerGym : MonoBehaviour
{
    [Header("Interface Sound")]
    [SerializeField]
    public AudioClip generalUIClip;
    [SerializeField]
    public AudioClip completingActionClip;
    [SerializeField]
    public AudioClip notificationClip;
    [SerializeField]
    public AudioClip warningClip;
    [SerializeField]
    public AudioClip swipeClip;
    [SerializeField]
    public AudioClip placingItemClip;
    [SerializeField]
    public AudioClip goldClip;
    [SerializeField]
    public AudioClip[] popularityClips;

    [Header("Item Sound Effects")]
    [SerializeField]
    public AudioClip cardioItemClip;
    [SerializeField]
    public AudioClip strengthItemClip;
    [SerializeField]
    public AudioClip martialItemClip;

    [Header("Zone Ambience")]
    [SerializeField]
    public AudioClip flickeringLightClip;
    [SerializeField]
    public AudioClip carDrivenByClip;
    [SerializeField]
    public AudioClip TrafficClip;
    [SerializeField]
    public AudioClip openingDoorClip;
    [SerializeField]
    public AudioClip dogBarkClip;
    [SerializeField]
    public AudioClip zippersClip;

    [Header("Music")]
    [SerializeField]
    public AudioClip[] gymMusicClips;

    /// <summary>
    /// Base gap in seconds between ambience clips. The actual pause is drawn from half to double
    /// this value.
    /// </summary>
    [SerializeField]
    [Range(0, 10)]
    int varietyInterval = 4;

    AudioSource audioSourceUI;
    AudioSource audioSourceVariety;
    AudioSource audioSourceMusic;

    /// <summary>
    /// Never ends on its own. It runs until the GameObject is deactivated or destroyed.
    /// </summary>
    IEnumerator AmbienceVariety()
    {
        while (true)
        {
            AudioClip clip = GetRandomZoneClip();
            audioSourceVariety.PlayOneShot(clip);

            // The next clip waits for this one to finish plus a random pause. With varietyInterval
            // 4 and a 3 s clip, the wait is 3 + 2..8, so 5 to 11 s. At 0 the wait is just the clip
            // length.
            float wait = clip.length + Random.Range(varietyInterval / 2f, varietyInterval * 2f);

            yield return new WaitForSeconds(wait);
        }
    }

    void Start()
    {
        // Relies on component order and needs at least three AudioSource components: the first for
        // UI, the second for music and the third for ambience variety.
        AudioSource[] sources = gameObject.GetComponents<AudioSource>();

        audioSourceUI = sources[0];
        audioSourceMusic = sources[1];
        audioSourceVariety = sources[2];

        // Started only after the sources are assigned, because the coroutine's first step plays on
        // the variety source immediately.
        StartCoroutine("AmbienceVariety");
    }

    private void Update()
    {
        // Checked every frame, so as soon as the music source is not playing, a new random track
        // is started.
        if (!audioSourceMusic.isPlaying)
        {
            audioSourceMusic.PlayOneShot(GetRandomMusicClip());
        }
    }

    public void PlayOneShot(UIOneShots myGroup, AudioContainerGeneral generalContainer)
    {
        // Guards against calls that arrive before Start has assigned the sources.
        if (audioSourceUI == null)
        {
            Obravel.Logger.Log.e("[AudioContainerGym] No audio source set up");

            return;
        }

        switch (myGroup)
        {
            case (UIOneShots.POPULARITY):
                // Picks a random popularity clip. TRAINING below reuses the same pool.
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        popularityClips
                            [(int)UnityEngine.Random.Range
                            (
                                0.0f, 
                                (popularityClips.Length)
                            )]
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.GOLD):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        goldClip
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.TRAINING):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        popularityClips
                            [(int)UnityEngine.Random.Range
                            (
                                0.0f,
                                (popularityClips.Length)
                            )]
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.NOTIFICATION):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        notificationClip
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.GENERAL):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        generalUIClip
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.WARNING):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        warningClip
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.SWIPE):
                // Swipes play at once instead of through the delayed coroutine, and they are
                // skipped while the UI source is busy, so a fast drag gives one sound rather than
                // many.
                if(!audioSourceUI.isPlaying)
                {
                    audioSourceUI.PlayOneShot(swipeClip);
                }
                break;

            case (UIOneShots.COMPLETING):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        completingActionClip
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            // COMMIT shares the completing-action clip.
            case (UIOneShots.COMMIT):
                StartCoroutine(
                    PlayOneShot
                    (
                        audioSourceUI,
                        completingActionClip
                    ) //IenumeratorStart
                ); //CoroutineStart
                break;

            case (UIOneShots.NONE):
                break;

            // Groups not handled here, such as TRANS, go to the general container, which must not
            // be null.
            default:
                generalContainer.PlayOneShot(myGroup);
                break;
        }
    }

    /// <summary>
    /// Waits one frame before playing, then rechecks the source and clip, since either may have
    /// been destroyed or left unassigned in the meantime. Unity's null check reports destroyed
    /// objects as null.
    /// </summary>
    IEnumerator PlayOneShot(AudioSource audioSource, AudioClip audioClip)
    {
        yield return null;

        if (audioSource != null && audioClip != null)
            audioSource.PlayOneShot(audioClip);
    }

    AudioClip GetRandomMusicClip()
    {
        return gymMusicClips[(int)Random.Range(0, gymMusicClips.Length)];
    }

    /// <summary>
    /// Builds a fresh five-clip array on each call. The int overload of Random.Range excludes its
    /// upper bound, so the index is 0 to 4.
    /// </summary>
    AudioClip GetRandomZoneClip()
    {
        AudioClip[] zoneClips =
        {
            carDrivenByClip, TrafficClip, openingDoorClip,
            dogBarkClip, flickeringLightClip, 
        };

        return zoneClips[Random.Range(0, zoneClips.Length)];
    }

    /// <summary>
    /// Returns null for any group other than the three item categories.
    /// </summary>
    public AudioClip GetItemClip(AudioItemGroup itemGroup)
    {
        switch (itemGroup)
        {
            case AudioItemGroup.CARDIO:
                return cardioItemClip;
            case AudioItemGroup.STRENGTH:
                return strengthItemClip;
            case AudioItemGroup.MARTIAL:
                return martialItemClip;
            default:
                return null;
        }
    }
}
