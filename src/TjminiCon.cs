/*
 * Shows an icon ad from TJMain on a UI Image. Each time the object is enabled, it waits briefly
 * for the icon if needed, then shows it with a repeating wobble. Each time it is disabled, it
 * calls FreshAdData for the icon and hides the image.
 */
using DG.Tweening;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;


public class TjminiCon : MonoBehaviour
{

    public Image tjminiIcon;

    public Button tjminiButton;

    public Button closeIcon;

    void Awake()
    {
        tjminiIcon.gameObject.SetActive(false);

        tjminiButton.onClick.AddListener(() =>
        {
            BelviNia.EvviTec.TJMiniAd.TJMain.Instance.OpenIconUrl(null);
        });

        closeIcon.onClick.AddListener(() =>
        {
            tjminiIcon.gameObject.SetActive(false);
        });
    }

    void OnDisable()
    {
        if (BelviNia.EvviTec.TJMiniAd.TJMain.Instance.GetAdOpenState(BelviNia.EvviTec.TJMiniAd.ADTYPE.icon) && TJCfg.adOpen == true)
        {
            BelviNia.EvviTec.TJMiniAd.TJMain.Instance.FreshAdData(BelviNia.EvviTec.TJMiniAd.ADTYPE.icon);
            tjminiIcon.gameObject.SetActive(false);
        }
    }
    
    void OnEnable()
    {
        // The coroutine is started by name, so renaming ChanckStateIcon stops this call from
        // finding it.
        StartCoroutine("ChanckStateIcon");
    }

    public IEnumerator ChanckStateIcon()
    {
        // Waits only once: if the icon is still not ready after 3 seconds, nothing is shown until
        // the next enable.
        if (!BelviNia.EvviTec.TJMiniAd.TJMain.Instance.isIconReady() && BelviNia.EvviTec.TJMiniAd.TJMain.Instance.GetAdOpenState(BelviNia.EvviTec.TJMiniAd.ADTYPE.icon))
        {
            yield return new WaitForSeconds(3);
        }
        if (BelviNia.EvviTec.TJMiniAd.TJMain.Instance.isIconReady() && TJCfg.adOpen == true)
        {
            tjminiIcon.gameObject.SetActive(true);

            tjminiIcon.sprite = BelviNia.EvviTec.TJMiniAd.TJMain.Instance.GetIconData().iconSprite;

            StartCoroutine(AnimationIcon());
            BelviNia.EvviTec.TJMiniAd.TJMain.Instance.ShowIconEvent();
        }
    }

    IEnumerator AnimationIcon()
    {
        // Plays a 1-second punch that ignores Time.timeScale, then starts a new copy after 2.5
        // real seconds, leaving 1.5 seconds still. The loop runs until this GameObject is
        // deactivated.
        tjminiIcon.transform.DOPunchRotation(new Vector3(0, 25, 25), 1, 10, 1).SetEase(Ease.Linear).SetUpdate(UpdateType.Normal, true);
        yield return new WaitForSecondsRealtime(2.5f);
        StartCoroutine(AnimationIcon());
    }
}
