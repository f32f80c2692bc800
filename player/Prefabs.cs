using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The prefabs that the scripts load with Resources.Load, as the project's Resources folder held them.</summary>
public static class Prefabs
{
    public static void Register(IEnumerable<string> tjdk)
    {
        GameObject kit = Engine.Prefab("TJDK");
        foreach (string type in tjdk) kit.AddComponent(typeof(GameController).Assembly.GetType(type, true));
        Resources.Add("TJDK", kit);

        GameObject sound = Engine.Prefab("SoundManger", typeof(AudioSource), typeof(AudioSource), typeof(SoundManger));
        SoundManger manger = sound.GetComponent<SoundManger>();
        manger.bgAudioSource = sound.GetComponents<AudioSource>()[0];
        manger.bgAudioSource.clip = new AudioClip { name = "bg" };
        manger.bgAudioSource.loop = true;
        manger.soundAudioSource = sound.GetComponents<AudioSource>()[1];
        // Blank placeholders: the game's sound files are not in the repo, and nothing is played aloud.
        manger.Button = new AudioClip { name = "Button" };
        manger.slip = new AudioClip { name = "slip" };
        manger.success = new AudioClip { name = "success" };
        manger.coin = new AudioClip { name = "coin" };
        Resources.Add("SoundManger", sound);
    }
}
