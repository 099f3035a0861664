/*
 * Persistent UI sound player, used when no gym container is active, that plays a general or
 * transition clip on one of two AudioSource components.
 */
using UnityEngine;

public class AudioContainerGeneral : MonoBehaviour
{
    [SerializeField]
    public AudioClip generalUIClip;
    [SerializeField]
    public AudioClip transitionalClip;

    private AudioSource audioSourceUI;
    private AudioSource audioSourceTrans;

    void Start()
    {
        // Needs at least two AudioSource components. The first is used for UI clicks and the
        // second for transitions.
        AudioSource[] sources = gameObject.GetComponents<AudioSource>();
        audioSourceUI = sources[0];
        audioSourceTrans = sources[1];

        DontDestroyOnLoad(gameObject);
    }

    public void PlayOneShot(UIOneShots myGroup)
    {
        switch (myGroup)
        {
            case (UIOneShots.TRANS):
                audioSourceTrans.PlayOneShot(transitionalClip);
                break;

            case (UIOneShots.GENERAL):
                audioSourceUI.PlayOneShot(generalUIClip);
                break;
        }
    }
}
