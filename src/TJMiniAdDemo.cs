/*
 * Demo screen for the TJMiniAd SDK. Start initialises TJMain with the app key, and OnGUI redraws
 * IMGUI buttons each frame that let a tester show, click and refresh icon, interstitial and fixed
 * promo ads. Each show button first checks readiness, then fetches a data item, puts its sprite
 * into an Image and, for icon and interstitial, reports the show event. The click buttons pass
 * back the item stored by the last show press. Another button loads the AndroidDemo scene, and
 * Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BelviNia.EvviTec.TJMiniAd;

public class TJMiniAdDemo : MonoBehaviour
{
	public Image icon_image;
	public Image insert_image;
	public Image promo1_image;

	private const string appKey = "YOUR_APP_KEY";
	private const string reyunKey = "YOUR_REYUN_KEY";

	private TJDataItem iconDataItem;
	private TJDataItem insertDataItem;
	private TJPromoDataItem promoDataItem;
	
	void Start ()
	{
		TJMain.Instance.Init(appKey, null);
	}
	
	void OnGUI()
	{
		GUILayout.BeginHorizontal();
		{
			// Screen.width / 3 fits three buttons in a row: a 1080-pixel-wide screen gives
			// 360-pixel buttons, each a tenth of the screen high.
			if (GUILayout.Button("显示 Icon", GUILayout.Width(Screen.width /3), GUILayout.Height(Screen.height /10)))
			{
				if (TJMain.Instance.isIconReady())
				{
					icon_image.enabled = true;
					iconDataItem = TJMain.Instance.GetIconData();
					icon_image.sprite = iconDataItem.iconSprite;
					TJMain.Instance.ShowIconEvent();
				}
				else
				{
					Debug.Log("Icon 没有准备好");
				}
			}
			
			// Passes the iconDataItem kept by the last successful show; before any show the field
			// is still null.
			if (GUILayout.Button("点击 Icon", GUILayout.Width(Screen.width /3), GUILayout.Height(Screen.height /10)))
			{
				TJMain.Instance.OpenIconUrl(iconDataItem);
			}
			
			if (GUILayout.Button("切换 Icon 数据", GUILayout.Width(Screen.width /3), GUILayout.Height(Screen.height /10)))
			{
				TJMain.Instance.FreshIcon();
			}
		}
		GUILayout.EndHorizontal();
		
		
		GUILayout.BeginHorizontal();
		{
			if (GUILayout.Button("显示 插屏", GUILayout.Width(Screen.width /3), GUILayout.Height(Screen.height /10)))
			{
				if (TJMain.Instance.isInsertReady())
				{
					insert_image.enabled = true;
					insertDataItem = TJMain.Instance.GetInsertData();
					// Only the portrait sprite is shown, whatever the screen orientation.
					insert_image.sprite = insertDataItem.insertSprite_portrait;
					TJMain.Instance.ShowInsertEvent();
				}
				else
				{
					Debug.Log("插屏 没有准备好");
				}
			}
			
			if (GUILayout.Button("点击 插屏", GUILayout.Width(Screen.width /3), GUILayout.Height(Screen.height /10)))
			{
				TJMain.Instance.OpenInsertUrl(insertDataItem);
			}
			
			if (GUILayout.Button("切换 插屏 数据", GUILayout.Width(Screen.width /3), GUILayout.Height(Screen.height /10)))
			{
				TJMain.Instance.FreshInsert();
			}
		}
		GUILayout.EndHorizontal();
		
		if (GUILayout.Button("显示固定广告位 promo1", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10)))
		{
			// The same "promo1" slot id is used for both the ready check and the fetch.
			if (TJMain.Instance.isPromoReady("promo1"))
			{
				promo1_image.enabled = true;
				promoDataItem = TJMain.Instance.GetPromoData("promo1");
				promo1_image.sprite = promoDataItem.sprite;
			}
			else
			{
				Debug.LogError("Promo 没有准备好");
			}
		}

        GUILayout.BeginHorizontal();
        {
            if (GUILayout.Button("重新请求图标数据", GUILayout.Width(Screen.width /2), GUILayout.Height(Screen.height /10)))
            {
                // A refresh is requested only while TJMain reports this ad type as open; otherwise
                // an error is logged.
                if (TJMain.Instance.GetAdOpenState(ADTYPE.icon))
                {
                    TJMain.Instance.FreshAdData(ADTYPE.icon);
                }
                else
                {
                    Debug.LogError("图标 处于关闭状态");
                }
            }

            if (GUILayout.Button("重新请求插屏数据", GUILayout.Width(Screen.width /2), GUILayout.Height(Screen.height /10)))
            {
                if (TJMain.Instance.GetAdOpenState(ADTYPE.insert))
                {
                    TJMain.Instance.FreshAdData(ADTYPE.insert);
                }
                else
                {
                    Debug.LogError("插屏 处于关闭状态");
                }
            }
        }
        GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		{
			if (GUILayout.Button("返回主场景", GUILayout.Width(Screen.width), GUILayout.Height(Screen.height / 10f)))
			{
				SceneManager.LoadScene("AndroidDemo");
			}
		}
		GUILayout.EndHorizontal();
	}
	
	void Update ()
	{
        //安卓手机按返回键退出应用
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

	}
}
