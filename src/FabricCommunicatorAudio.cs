/*
 * Plays the game's sounds, each with its own clip, through the AudioSource on the "AudioScripts"
 * object.
 */
using UnityEngine;

public class FabricCommunicatorAudio : MonoBehaviour
{
    public AudioClip audioClipSpawnSeedFromCombo;
    public AudioClip audioClipSpawnSeedFromNewCombo;
    public AudioClip audioClipInfoButton;
    public AudioClip audioClipMenuButton;
    public AudioClip audioClipNewGardenButton;
    public AudioClip audioClipSeedButton;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayAudioSpawnSeedFromCombo()
    {
        audioSource.PlayOneShot(audioClipSpawnSeedFromCombo);
    }

    public void PlayAudioSpawnSeedFromNewCombo()
    {
        audioSource.PlayOneShot(audioClipSpawnSeedFromNewCombo);
    }

    public void PlayAudioInfoButton()
    {
        audioSource.PlayOneShot(audioClipInfoButton);
    }

    public void PlayAudioMenuButton()
    {
        audioSource.PlayOneShot(audioClipMenuButton);
    }

    public void PlayAudioNewGardenButton()
    {
        audioSource.PlayOneShot(audioClipNewGardenButton);
    }

    public void PlayAudioSeedButton()
    {
        audioSource.PlayOneShot(audioClipSeedButton);
    }
}
