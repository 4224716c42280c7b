/*
 * Plays a music playlist on one AudioSource and one-shot effects at world positions. Start checks
 * that the mixer, the source and the clips are assigned, then restores or records the saved music
 * volume. It then plays the first clip and fades the mixer's Music parameter up to that volume.
 * After that, Update moves on to the next clip whenever the source goes idle, wrapping after the
 * last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManagerFinal : MonoBehaviour
{
    /// <summary>
    /// Music level in mixer decibels, shared across instances; Start replaces this default with the
    /// saved pref or, on first run, with the mixer's current Music value.
    /// </summary>
    public static float lastMusicVolume = -10f;

    public AudioClip[] audioClips;
    public AudioSource audioSource;

    public static AudioManagerFinal instance;

    public AudioMixerGroup soundEffectsMixer;
    public AudioMixer audioMixer;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (audioMixer == null)
        {
            Debug.LogError("AudioMixer non assigné dans " + gameObject.name);
            return;
        }

        if (audioSource == null)
        {
            Debug.LogError("AudioSource non assigné dans " + gameObject.name);
            return;
        }

        if (audioClips == null || audioClips.Length == 0)
        {
            Debug.LogWarning("Aucun AudioClip assigné dans " + gameObject.name);
            return;
        }

        // Gestion du volume au démarrage
        if (!PlayerPrefs.HasKey("MusicVolume"))
        {
            // With no saved pref, the mixer's current Music level becomes both the fade target and
            // the saved value.
            audioMixer.GetFloat("Music", out lastMusicVolume);
            PlayerPrefs.SetFloat("MusicVolume", lastMusicVolume);
        }
        else
        {
            lastMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        }

        // Jouer le premier morceau immédiatement
        audioSource.clip = audioClips[0];
        audioSource.Play();

        // Ensuite fade-in pour ajuster le volume
        StartCoroutine(FadeInMusic());
    }

    void Update()
    {
        // Vérifie si la musique est terminée
        if (audioSource != null && !audioSource.isPlaying && audioClips.Length > 0)
        {
            PlayNextSong();
        }
    }

    private void PlayNextSong()
    {
        // IndexOf gives -1 for a clip not in the array, so (-1 + 1) % n starts at clip 0; with
        // three clips, index 2 wraps to 0.
        int nextIndex = (System.Array.IndexOf(audioClips, audioSource.clip) + 1) % audioClips.Length;
        audioSource.clip = audioClips[nextIndex];
        audioSource.Play();
    }

    public AudioSource PlayClipAt(AudioClip clip, Vector3 pos)
    {
        // Create an empty gameObject
        GameObject tempGO = new GameObject("TempAudio");
        tempGO.transform.position = pos;

        // Add an AudioSource
        AudioSource aSource = tempGO.AddComponent<AudioSource>();

        // Set your AudioClip
        aSource.clip = clip;
        aSource.outputAudioMixerGroup = soundEffectsMixer;

        // Play the sound
        aSource.Play();

        // Destroy after clip is done
        Destroy(tempGO, clip.length);

        // Return 
        return aSource;
    }

    /// <summary>
    /// Ramps Music linearly in dB from -80 to lastMusicVolume over one unscaled second, so it still
    /// runs while Time.timeScale is 0; for example, at 0.5 s with a target of -10 dB the level is
    /// -45 dB.
    /// </summary>
    public IEnumerator FadeInMusic()
    {
        float duration = 1f; // durée du fondu en secondes
        float currentTime = 0f;

        // Volume de départ (silence)
        float startVolume = -80f;
        float endVolume = lastMusicVolume;

        audioMixer.SetFloat("Music", startVolume);

        while (currentTime < duration)
        {
            currentTime += Time.unscaledDeltaTime;
            float newVolume = Mathf.Lerp(startVolume, endVolume, currentTime / duration);
            audioMixer.SetFloat("Music", newVolume);
            yield return null;
        }

        // Force le volume final
        audioMixer.SetFloat("Music", endVolume);
        // Saving the reached level makes the next Start take the pref branch.
        PlayerPrefs.SetFloat("MusicVolume", endVolume);
    }
}
