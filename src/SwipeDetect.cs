/*
 * Turns a horizontal drag into a left or right swipe event when the pointer ends more than 80 px
 * from where it started; vertical motion is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class SwipeDetect : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

	Vector2 firstPos,lastPos;

	public UnityEvent OnLeftSwipe, OnRightSwipe;

	#region IBeginDragHandler implementation
	public void OnBeginDrag (PointerEventData eventData)
	{
		firstPos = eventData.position;
		lastPos = eventData.position;
	}
	#endregion

	#region IDragHandler implementation

	public void OnDrag (PointerEventData eventData)
	{
		lastPos = eventData.position;
	}

	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag (PointerEventData eventData)
	{
		// For a start x of 300 and an end x of 200, the difference is 100, which exceeds 80, so
		// the left swipe fires.
		if (firstPos.x - lastPos.x > 80 ) {
			OnLeftSwipe.Invoke ();
		} 
		else if (firstPos.x - lastPos.x < -80){
			OnRightSwipe.Invoke ();
		}
	}
	#endregion



}
