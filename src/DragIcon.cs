/*
 * Lets the player drag a UI icon over the canvas, then docks it next to the left or right marker
 * and keeps the spot in PlayerPrefs for the next Start. OnPointerDown stores the gap between icon
 * and pointer in canvas-local space. OnDrag keeps that gap while moving and turns the button off,
 * so a drag is not taken as a click. OnEndDrag turns the button back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragIcon : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IEndDragHandler {

	public RectTransform canvas;
	private RectTransform imgRect;

	public RectTransform left;
	public RectTransform right;

	public Button button;
	
	//鼠标落点与图片中心点的偏移量
	private Vector2 offset = new Vector3 (0, 0, 0);

	/// <summary>
	/// Inward gap from a marker when docking. With a left marker at x -540 the icon docks at -440;
	/// with a right marker at 540 it docks at 440.
	/// </summary>
	private float offsetX=100;

	void Start () {
		imgRect = GetComponent<RectTransform> ();
		
		Vector2 pos = Vector2.zero;
		
		// On the first run the icon starts docked on the left. Y has no stored value then and
		// falls back to 0.
		if(!PlayerPrefs.HasKey("DragIconPosX")){
			PlayerPrefs.SetFloat("DragIconPosX",left.localPosition.x+offsetX);
		}
		
		pos.x = PlayerPrefs.GetFloat("DragIconPosX",-450);
		pos.y = PlayerPrefs.GetFloat("DragIconPosY",0);
		
		imgRect.anchoredPosition = pos;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Vector2 result;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(this.canvas, eventData.position,eventData.enterEventCamera,out result))
		{
			this.offset = imgRect.anchoredPosition - result;
		}
	}
	
	public void OnDrag(PointerEventData eventData)
	{
		if (button.enabled == true) {
			button.enabled=false;
		}

		Vector2 result;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(this.canvas, eventData.position,eventData.enterEventCamera,out result))
		{
			imgRect.anchoredPosition = this.offset + result;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		offset = Vector2.zero;//手动松开时,将偏移量设置为零

		Vector2 targetPos;
		// 移动图标位置落点的两边区域
		if (imgRect.anchoredPosition.x < 0) {
			// A negative anchored x picks the left side, and the height the icon was dropped at is
			// kept.
			targetPos = new Vector2(left.localPosition.x+offsetX, imgRect.anchoredPosition.y) ;
			MoveTo (targetPos);
		} else {
			targetPos = new Vector2(right.localPosition.x-offsetX, imgRect.anchoredPosition.y);
			MoveTo (targetPos);
		}


	}

	/// <summary>
	/// Docks the icon at the spot and stores it; Start applies the stored spot on the next start.
	/// </summary>
	void MoveTo(Vector2 targetPos){
		imgRect.anchoredPosition = targetPos;
		PlayerPrefs.SetFloat("DragIconPosX",targetPos.x);
		PlayerPrefs.SetFloat("DragIconPosY",targetPos.y);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		button.enabled = true;
		offset = Vector2.zero;
	}
}
