/*
 * Lazy singleton: the first Instance access spawns the Canvas(H5) prefab from Resources and keeps
 * its H5Mgr. Start then renders that canvas in camera space through Camera.main.
 */
using UnityEngine;
using UnityEngine.UI;

public class H5Mgr : MonoBehaviour {

	private static H5Mgr instance = null;
	public static H5Mgr Instance
	{
		get {
			if (instance == null)
			{
				instance = GameObject.Instantiate (Resources.Load<GameObject> ("Canvas(H5)")).GetComponent<H5Mgr>();
			}
			return instance;
		}
	}

	public void SetUp()
	{
	}

	void Start () {
		GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
		GetComponent<Canvas> ().worldCamera = Camera.main;
	}

	public void Click()
	{
		Debug.Log ("Click");
	}
}
