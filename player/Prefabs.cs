using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The prefabs that the scripts load with Resources.Load, as the project's Resources folder held them.</summary>
public static class Prefabs
{
    public static void Register(IEnumerable<string> tjdk)
    {
        GameObject kit = Engine.Prefab("TJDK");
        foreach (string entry in tjdk)
        {
            // Type:field=value:field=value also sets the component's inspector values.
            string[] parts = entry.Split(':');
            Component c = kit.AddComponent(typeof(GameController).Assembly.GetType(parts[0], true));
            foreach (string set in parts.Skip(1))
            {
                System.Reflection.FieldInfo field = c.GetType().GetField(set.Split('=')[0]);
                field.SetValue(c, Convert.ChangeType(set.Split('=', 2)[1], field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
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
        Resources.Add("Canvas(H5)", H5TestScene.Prefab());
    }
}
