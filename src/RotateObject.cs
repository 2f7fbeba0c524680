/*
 * Lets the user spin RotateTrans about its Y axis by dragging, then tweens it back to
 * originEulerAngle over one second. A new drag kills that return tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class RotateObject : MonoBehaviour, IBeginDragHandler, IDragHandler , IEndDragHandler {
	/// <summary>
	/// Never set here, so it must be assigned before any drag.
	/// </summary>
	public Transform RotateTrans {get;set;}
	public Vector3 originEulerAngle;
	private Tween rotateTw;


	public void OnBeginDrag (PointerEventData eventData)
	{
		if (rotateTw !=null) {
			rotateTw.Kill ();
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
		RotateTrans.Rotate(0,- eventData.delta.x,0);
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		rotateTw = RotateTrans.DORotate(originEulerAngle, 1f).OnComplete (()=>RotateTrans.rotation = Quaternion.Euler(originEulerAngle));
	}
}
