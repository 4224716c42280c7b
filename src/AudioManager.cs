using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the music clips on one source, fades the "Music" mixer parameter in and out, and spawns
/// one-shot sound effects.
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Music level in dB for the "Music" mixer parameter. Start replaces it with the saved
    /// "MusicVolume" or with the mixer's current value.
    /// </summary>
    public static float lastMusicVolume = -10f;

    public AudioClip[] audioClips;
    public AudioSource audioSource;

    public static AudioManager instance;

    public AudioMixerGroup soundEffectsMixer;
    public AudioMixer audioMixer;

    // Set once StopMusic's fade has stopped the source, so Update no longer replays it.
    private bool musicStopped;

    private void Awake()
    {
        // The last AudioManager to wake becomes the instance that other scripts call.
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
            // On first launch, the level stored in the mixer asset is saved, so later runs fade in
            // to that level.
            audioMixer.GetFloat("Music", out lastMusicVolume);
            PlayerPrefs.SetFloat("MusicVolume", lastMusicVolume);
        }
        else
        {
            lastMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        }

        // Jouer quand même directement le premier morceau
        audioSource.clip = audioClips[0];
        audioSource.Play();

        // Puis démarrer le fade
        StartCoroutine(FadeInMusic());
    }

    void Update()
    {
        // On any frame the source is idle, the current clip starts again from the beginning, unless
        // StopMusic stopped it.
        if (audioSource != null && !audioSource.isPlaying && audioClips.Length > 0 && !musicStopped)
        {
            ReplaySong();
        }
    }

    public void PlayNextSong()
    {
        if (audioClips == null || audioClips.Length == 0) return;

        int currentIndex = System.Array.IndexOf(audioClips, audioSource.clip);
        // A clip that is not in the array counts as index 0, so the next clip is index 1. With 3
        // clips, index 2 wraps to (2+1)%3 = 0.
        if (currentIndex == -1) currentIndex = 0;

        int nextIndex = (currentIndex + 1) % audioClips.Length;

        // Changer sans fade, juste direct
        musicStopped = false;
        audioSource.clip = audioClips[nextIndex];
        audioSource.Play();
    }

    private void ReplaySong()
    {
        if (audioSource.clip != null)
        {
            audioSource.Stop();
            audioSource.Play();
        }
    }

    public AudioSource PlayClipAt(AudioClip clip, Vector3 pos)
    {
        // Create an empty gameObject
        GameObject tempGO = new GameObject("TempAudio");
        // The clip is positioned at pos and routed through the effects group, so its level is
        // separate from "Music".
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
    /// Fades linearly in dB from -80 up to lastMusicVolume over one second. It uses unscaled time,
    /// so it still runs while Time.timeScale is 0.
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
            // Lerp clamps past 1. With lastMusicVolume at -10, halfway (0.5) gives -45 dB.
            float newVolume = Mathf.Lerp(startVolume, endVolume, currentTime / duration);
            audioMixer.SetFloat("Music", newVolume);
            yield return null;
        }

        // Force le volume final
        audioMixer.SetFloat("Music", endVolume);
        // The level is saved after every fade-in, so it carries over to the next run.
        PlayerPrefs.SetFloat("MusicVolume", endVolume);
    }
    public void StopMusic(float fadeDuration = 1f)
    {
        if (audioSource != null && audioSource.isPlaying)
        {
            StartCoroutine(FadeOutAndStop(fadeDuration));
        }
    }

    /// <summary>
    /// Interpolates in linear amplitude, not dB. Starting at -10 dB (0.316), the halfway point is
    /// about 0.158, which is roughly -16 dB.
    /// </summary>
    private IEnumerator FadeOutAndStop(float duration)
    {
        float currentTime = 0f;
        audioMixer.GetFloat("Music", out float startVolume);

        // Convertir startVolume (-80 à 20 dB) en une valeur exponentielle linéaire
        float startLinear = Mathf.Pow(10f, startVolume / 20f);
        float targetLinear = Mathf.Pow(10f, -80f / 20f); // = 0.0001

        while (currentTime < duration)
        {
            currentTime += Time.unscaledDeltaTime;
            float newLinear = Mathf.Lerp(startLinear, targetLinear, currentTime / duration);

            // Convertir la valeur linéaire en dB via logarithme
            float newDb = Mathf.Log10(Mathf.Max(newLinear, 0.0001f)) * 20f;
            audioMixer.SetFloat("Music", newDb);
            yield return null;
        }

        // The mixer stays at -80 dB afterwards. Within this class, only FadeInMusic raises it
        // again.
        audioMixer.SetFloat("Music", -80f); // Coupe définitivement
        audioSource.Stop();
        musicStopped = true;
    }
}
