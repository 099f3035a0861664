/*
 * Holds the fight's audio clips and sources and plays them per event. On Start it asks the
 * AudioManager singleton to switch to the FIGHT mixer situation. After that,
 * AudioManager.SFXPlayOneShot forwards each FightOneShots value to PlayOneShot, which picks a clip
 * and one of the serialized sources for it.
 */
using UnityEngine;

public class AudioContainerFight : MonoBehaviour
{
    [Header("Fight SFX")]
    [SerializeField]
    public AudioClip[] strikeClips;
    [SerializeField]
    public AudioClip[] gruntClips;
    [SerializeField]
    public AudioClip criticalHitClip;
    [SerializeField]
    public AudioClip blockClip;
    [SerializeField]
    public AudioClip takedownClip;
    [SerializeField]
    public AudioClip submissionTickClip;
    [SerializeField]
    public AudioClip submissionFinishedClip;
    [SerializeField]
    public AudioClip escapeClip;
    [SerializeField]
    public AudioClip roundStartClip;
    [SerializeField]
    public AudioClip victoryClip;
    [SerializeField]
    public AudioClip lostClip;

    [Header("Fight Ambience")]
    [SerializeField]
    public AudioClip generalAudienceClip;
    [SerializeField]
    public AudioClip excitedAudienceClip;
    [SerializeField]
    public AudioClip disappointedAudienceClip;

    /// <summary>
    /// Strikes, blocks, takedowns, submissions, escapes and round starts play on this source.
    /// Grunts go to the voice source, and crowd reactions and results go to the variety source.
    /// </summary>
    [SerializeField]
    private AudioSource audioSourceSFX;
    [SerializeField]
    private AudioSource audioSourceAmbience;
    [SerializeField]
    private AudioSource audioSourceVariety;
    [SerializeField]
    private AudioSource audioSourceVoice;

    private void Start()
    {
        Singleton<AudioManager>.Instance.TransitionToSituation(AudioSituation.FIGHT);
    }

    public void PlayOneShot(FightOneShots myGroup)
    {
        // Pitch is re-rolled between 0.9 and 1.1 on every call, whatever the group, and it stays
        // in effect for the next voice clip. Only GRUNT plays on the voice source.
        audioSourceVoice.pitch = Random.Range(0.9f, 1.1f);

        switch (myGroup)
        {

            case (FightOneShots.BLOCK):
                audioSourceSFX.PlayOneShot(blockClip);
                break;

            case (FightOneShots.CRITICAL):
                audioSourceSFX.PlayOneShot(criticalHitClip);
                break;

            case (FightOneShots.GRUNT):
                // Picks one grunt at random from the serialized array, so the array must not be
                // empty.
                audioSourceVoice.PlayOneShot(gruntClips[(int)
                    UnityEngine.Random.Range(0f, (gruntClips.Length))]);
                break;

            case (FightOneShots.STRIKE):
                audioSourceSFX.PlayOneShot(strikeClips[(int)
                    UnityEngine.Random.Range(0f, (strikeClips.Length))]);
                break;

            case (FightOneShots.SUBMISSION):
                audioSourceSFX.PlayOneShot(submissionFinishedClip);
                break;

            case (FightOneShots.SUBTICK):
                audioSourceSFX.PlayOneShot(submissionTickClip);
                break;

            case (FightOneShots.ESCAPE):
                audioSourceSFX.PlayOneShot(escapeClip);
                break;

            case (FightOneShots.ENJOY):
                // Crowd reactions are dropped while the variety source is still playing, so rapid
                // events do not stack cheers.
                if (!audioSourceVariety.isPlaying)
                {
                    audioSourceVariety.PlayOneShot(excitedAudienceClip);
                }
                break;

            case (FightOneShots.ROUND):
                audioSourceSFX.PlayOneShot(roundStartClip);
                break;

            case (FightOneShots.TAKEDOWN):
                audioSourceSFX.PlayOneShot(takedownClip);
                break;

            case (FightOneShots.DISAPPOINTMENT):
                if (!audioSourceVariety.isPlaying)
                {
                    audioSourceVariety.PlayOneShot(disappointedAudienceClip);
                }
                break;

            // Results share the variety source with crowd reactions, so reactions are skipped
            // while a result clip plays.
            case (FightOneShots.WIN):
                audioSourceVariety.PlayOneShot(victoryClip);
                break;

            case (FightOneShots.LOST):
                audioSourceVariety.PlayOneShot(lostClip);
                break;
        }
    }
}
