using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The RateTest scene: a canvas with the channel Dropdown (its caption a Text) and the RateTest script.</summary>
public static class RateTestScene
{
    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas", typeof(Canvas));
        GameObject drop = new GameObject("Dropdown", typeof(Dropdown));
        drop.transform.SetParent(canvas.transform);
        GameObject label = new GameObject("Label", typeof(Text));
        label.transform.SetParent(drop.transform);
        Dropdown dropdown = drop.GetComponent<Dropdown>();
        dropdown.captionText = label.GetComponent<Text>();
        new GameObject("RateTest", typeof(RateTest)).GetComponent<RateTest>().dropDownItem = dropdown;
        Program.ExtraScreen = lines => lines.Add("dropdown: " + string.Join(", ", dropdown.options.Select(o => o.text)));
    }
}
