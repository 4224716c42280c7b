using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world and builds its objects as a scene holds them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        World.Reset();
    }

    // An object with a collider, so that it can take part in trigger and collision messages.
    protected static GameObject Body(string name, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<BoxCollider2D>();
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    protected static Text Label() => new GameObject("Text").AddComponent<Text>();

    // An AudioManager whose mixer holds -5 dB for "Music", with clips of these lengths.
    protected static AudioManager Music(params float[] clipLengths)
    {
        GameObject go = new GameObject("AudioManager");
        AudioManager music = go.AddComponent<AudioManager>();
        music.audioSource = go.AddComponent<AudioSource>();
        music.audioMixer = new AudioMixer();
        music.audioMixer.SetFloat("Music", -5f);
        music.soundEffectsMixer = new AudioMixerGroup();
        music.audioClips = clipLengths.Select((length, i) => new AudioClip("clip" + i, length)).ToArray();
        return music;
    }

    protected static float Level(AudioMixer mixer)
    {
        mixer.GetFloat("Music", out float level);
        return level;
    }

    // What the action printed, Debug output included.
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
