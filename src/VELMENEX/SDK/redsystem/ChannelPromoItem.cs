/*
 * Displays one cross-promotion entry. It downloads the promo icon and shows it, together with the
 * promo name, once loaded. It reports show, click and open events tagged with eventTag. On click
 * it opens either a web address or a URI built from the channel rule. Downloaded sprites are
 * cached in a static dictionary keyed by URL and shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VELMENEX.SDK.redsystem
{
	public class ChannelPromoItem:MonoBehaviour
	{
		public Image iconImage;
		public Text nameText;
		public Action<ChannelPromoItem> onClick;

		private ChannelPromoData promoData;
		private string eventTag;

		private static Dictionary<string,Sprite> sprites = new Dictionary<string, Sprite>();

		public void SetTag(string tag)
		{
			eventTag = tag;
		}

		public void Show(ChannelPromoData data)
		{
			promoData = data;
			// Until the icon arrives it is invisible and ignores raycasts, so it cannot be
			// clicked.
			iconImage.color = Color.clear;
			iconImage.raycastTarget = false;

			if (nameText!=null)
			{
				nameText.text = null;
			}

			StartCoroutine(GetSprite(promoData.promoIconUrl, (sprite) => {

				// An icon that did not load stays hidden and unclickable, and is not counted as shown.
				if (sprite == null) return;
				iconImage.sprite = sprite;
				iconImage.preserveAspect = true;
				iconImage.color = Color.white;
				iconImage.raycastTarget = true;

				if (nameText!=null)
				{
					nameText.text = promoData.promoName;
				}

				ChannelPromoData.Event(eventTag+"-Show-"+ChannelPromoData.ReplacePackageName(promoData.promoPackageName));
			}));
		}

		public void OnClick()
		{
			ChannelPromoData.Event(eventTag+"-Click-"+ChannelPromoData.ReplacePackageName(promoData.promoPackageName));
			// The click event is logged at once; the open itself happens a frame later in
			// delayOpen.
			StartCoroutine(delayOpen());
		}

		IEnumerator delayOpen()
		{
			yield return 1;

			// A rule containing 'http' is treated as a URL. Otherwise {0} in the rule is filled
			// with the promo package name and passed, with channelPackage, to the Java StartUri
			// helper.
			if (promoData.channelRule.Contains("http"))
			{
				BelviNia.EvviTec.Tools.TJTools.Instance.OpenUrl(promoData.channelRule);
				ChannelPromoData.Event(eventTag+"-Open-"+ChannelPromoData.ReplacePackageName(promoData.promoPackageName)+"-http");
			}
			else
			{
				using (AndroidJavaClass cls = new AndroidJavaClass("tj.tools.unity.AppHelper"))
				{
					cls.CallStatic("StartUri", string.Format(promoData.channelRule, promoData.promoPackageName), promoData.channelPackage);
					ChannelPromoData.Event(eventTag+"-Open-"+ChannelPromoData.ReplacePackageName(promoData.promoPackageName));
				}
			}

			if (onClick!=null)
			{
				onClick(this);
			}
		}

		IEnumerator GetSprite(string url,Action<Sprite> action)
		{
			// A cached sprite is still handed over a frame later, so the callback never runs
			// inside Show itself.
			if (sprites.ContainsKey(url))
			{
				yield return 1;
				action(sprites[url]);
			}
			else
			{
				WWW www = new WWW(url);
				yield return www;

				if (string.IsNullOrEmpty(www.error) && www.texture!=null)
				{
					sprites[url] = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f));
					action(sprites[url]);
				}
				else
				{
					// Failed downloads are not cached, so a later Show retries the same URL.
					action(null);
				}
				www.Dispose();
			}
		}
	}
}
