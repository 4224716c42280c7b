/*
 * Drives the AudioManager and AudioManagerFinal components through simulated frames and checks
 * mixer levels, clip choice and logging. Each test builds a manager with SceneTest.Music, advances
 * World time and reads the "Music" mixer parameter back through Level. The mixer starts at -5 dB,
 * so readings near -80 mark the quiet end of a fade and -5 marks a finished fade in.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class AudioTests : SceneTest
{
    [Fact]
    public void MusicFadesInReplaysAndSwitchesClips()
    {
        AudioManager music = Music(3f, 3f, 3f);
        World.Frame();
        Assert.Same(music.audioClips[0], music.audioSource.clip);
        Assert.True(music.audioSource.isPlaying);
        // On the first frame the level sits at the bottom of the fade, and the earlier -5 has been
        // saved to PlayerPrefs as the target.
        Assert.InRange(Level(music.audioMixer), -80f, -75f);
        Assert.Equal(-5f, PlayerPrefs.GetFloat("MusicVolume"));
        World.Play(1.1f);
        Assert.Equal(-5f, Level(music.audioMixer));

        World.Play(2f);
        // About 3.1 s in, just past the 3 s clip's length, the first clip is again the one
        // playing.
        Assert.Same(music.audioClips[0], music.audioSource.clip);
        Assert.True(music.audioSource.isPlaying);
        music.PlayNextSong();
        Assert.Same(music.audioClips[1], music.audioSource.clip);
        // Starting from clip 0, three calls step to clip 1, then clip 2, then wrap back to clip 0.
        music.PlayNextSong();
        music.PlayNextSong();
        Assert.Same(music.audioClips[0], music.audioSource.clip);
    }

    [Fact]
    public void MusicFadesInToTheLevelSavedByAnEarlierRun()
    {
        PlayerPrefs.SetFloat("MusicVolume", -20f);
        AudioManager music = Music(3f);
        // The fade in aims at the saved preference rather than at the mixer's -5.
        World.Play(1.2f);
        Assert.Equal(-20f, Level(music.audioMixer));
    }

    [Fact]
    public void StopMusicFadesOutAndEffectsPlayOnTheirGroup()
    {
        AudioManager music = Music(60f);
        World.Play(1.2f);
        music.StopMusic(2f);
        World.Play(1f);
        Assert.True(music.audioSource.isPlaying);
        // One second into a two-second fade out, the level is between the two ends and the source
        // is still playing.
        Assert.InRange(Level(music.audioMixer), -79f, -6f);
        bool stopped = false;
        for (int frame = 0; frame < 60; frame++)
        {
            World.Frame();
            stopped |= !music.audioSource.isPlaying;
        }
        Assert.True(stopped);
        Assert.Equal(-80f, Level(music.audioMixer));

        AudioSource effect = music.PlayClipAt(new AudioClip("hit", 0.5f), new Vector3(2f, 3f, 0f));
        Assert.True(effect.isPlaying);
        Assert.Same(music.soundEffectsMixer, effect.outputAudioMixerGroup);
        Assert.Equal(new Vector3(2f, 3f, 0f), effect.transform.position);
        World.Play(0.6f);
        // The 0.5 s effect is destroyed by 0.6 s, and Unity's == reports a destroyed object as
        // null.
        Assert.True(effect == null);
    }

    [Fact]
    public void MissingMixerSourceOrClipsAreReportedNotThrown()
    {
        // Three managers each lack one of mixer, source or clips, and all three must log a message
        // during the same 0.1 s instead of throwing.
        Music(3f).audioMixer = null;
        Music(3f).audioSource = null;
        Music();
        string log = Printed(() => World.Play(0.1f));
        Assert.Contains("Error: AudioMixer non assigné dans AudioManager", log);
        Assert.Contains("Error: AudioSource non assigné dans AudioManager", log);
        Assert.Contains("Warning: Aucun AudioClip assigné dans AudioManager", log);
    }

    [Fact]
    public void PlaylistMovesOnToTheNextClipAndWraps()
    {
        GameObject go = new GameObject("Music");
        AudioManagerFinal music = go.AddComponent<AudioManagerFinal>();
        music.audioSource = go.AddComponent<AudioSource>();
        music.audioMixer = new AudioMixer();
        music.audioMixer.SetFloat("Music", -5f);
        music.audioClips = new[] { new AudioClip("a", 1f), new AudioClip("b", 1f) };
        World.Frame();
        Assert.Same(music.audioClips[0], music.audioSource.clip);
        // With two 1 s clips, the playlist moves to the second clip after 1.1 s and returns to the
        // first 1 s later.
        World.Play(1.1f);
        Assert.Same(music.audioClips[1], music.audioSource.clip);
        Assert.Equal(-5f, Level(music.audioMixer));
        World.Play(1f);
        Assert.Same(music.audioClips[0], music.audioSource.clip);
    }
}
