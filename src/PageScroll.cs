/*
 * Pages a RectTransform sideways in fixed steps of pageOffSetX. A drag moves it with the pointer;
 * on release or a button call, the page index changes and a DOTween tween slides it to that page's
 * x. The previous and next buttons are hidden on the first and last page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PageScroll : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler {

public int numberPage;

public float pageOffSetX = 530f;

public GameObject buttonNextGO;

public GameObject buttonPreviousGO;

private RectTransform rect;

private float delta;

private float currentPositionX;

private bool isSetup;

/// <summary>
/// Setting the index also sets the target x; with an offset of 530, page 2 targets -1060.
/// </summary>
public int CurrentIndexPage {
	get {
		return currentIndexPage;
	}
	set {
		currentIndexPage = value;
		currentPositionX = -pageOffSetX * currentIndexPage;
	}
}

private int currentIndexPage;

private Color defaultColor = new Color(100,100,100,100);

void Awake(){
	rect = GetComponent<RectTransform>();
	isSetup = false;
	CurrentIndexPage = 0;
	rect.anchoredPosition = new Vector2(currentPositionX, rect.anchoredPosition.y);
	buttonPreviousGO.SetActive(false);
}

/// <summary>
/// Runs only once per instance, so repeated calls leave the current page alone.
/// </summary>
public void SetupPosition(){
	if (isSetup) return;

	isSetup = true;
	CurrentIndexPage = 0;
	rect.anchoredPosition = new Vector2(currentPositionX, rect.anchoredPosition.y);
	buttonPreviousGO.SetActive(false);
}

public void OnBeginDrag (PointerEventData eventData)
{
	// delta sums the horizontal pointer motion of this drag only.
	delta = 0;
}

public void OnDrag (PointerEventData eventData)
{
	delta += eventData.delta.x;
	rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + eventData.delta.x, rect.anchoredPosition.y);
}

public void OnEndDrag (PointerEventData eventData)
{
	// A drag of more than a tenth of a page turns exactly one page, and dragging left goes
	// forward. Dragging 60 px left gives 60 / 530 ≈ 0.11 and moves to the next page, while 40 px
	// snaps back.
	float absDelta = -delta / pageOffSetX;
	if (Mathf.Abs(absDelta) > 0.1f) {
		CurrentIndexPage = Mathf.Clamp (CurrentIndexPage + ((absDelta > 0) ? 1 : -1), 0, numberPage - 1);
	}

	// The tween animates this local copy and writes it back on each update, so the y position is
	// kept.
	float currentX = rect.anchoredPosition.x;
	DOTween.To (()=>currentX, x=> currentX = x, currentPositionX, 0.3f).OnUpdate(
		()=>{
			rect.anchoredPosition = new Vector2(currentX, rect.anchoredPosition.y);
		}
	);
	// Activation is skipped when the button is already active in the hierarchy.
	if (CurrentIndexPage <= 0) {
		buttonPreviousGO.SetActive(false);
	}else if (!buttonPreviousGO.activeInHierarchy){
		buttonPreviousGO.SetActive(true);			
	}
	if (CurrentIndexPage >= numberPage - 1) {
		buttonNextGO.SetActive(false);
	} else if (!buttonNextGO.activeInHierarchy) {
		buttonNextGO.SetActive(true);
	}
}

/// <summary>
/// Steps by i pages, clamped to the first and last page, with a slower 0.5 s slide.
/// </summary>
public void MovePageScroll(int i){
	CurrentIndexPage = Mathf.Clamp (CurrentIndexPage + i, 0, numberPage - 1);

	float currentX = rect.anchoredPosition.x;
	DOTween.To (()=>currentX, x=> currentX = x, currentPositionX, 0.5f).OnUpdate(
		()=>{
			rect.anchoredPosition = new Vector2(currentX, rect.anchoredPosition.y);
		}
	);

	if (CurrentIndexPage <= 0) {
		buttonPreviousGO.SetActive(false);
	}else if (!buttonPreviousGO.activeInHierarchy){
		buttonPreviousGO.SetActive(true);			
	}
	if (CurrentIndexPage >= numberPage - 1) {
		buttonNextGO.SetActive(false);
	} else if (!buttonNextGO.activeInHierarchy) {
		buttonNextGO.SetActive(true);
	}
}

public void JumpToIndex(int index){
	CurrentIndexPage = Mathf.Clamp (index, 0, numberPage - 1);

	float currentX = rect.anchoredPosition.x;
	DOTween.To (()=>currentX, x=> currentX = x, currentPositionX, 0.3f).OnUpdate(
		()=>{
			rect.anchoredPosition = new Vector2(currentX, rect.anchoredPosition.y);
		}
	);

	if (CurrentIndexPage <= 0) {
		buttonPreviousGO.SetActive(false);
	}else if (!buttonPreviousGO.activeInHierarchy){
		buttonPreviousGO.SetActive(true);			
	}
	if (CurrentIndexPage >= numberPage - 1) {
		buttonNextGO.SetActive(false);
	} else if (!buttonNextGO.activeInHierarchy) {
		buttonNextGO.SetActive(true);
	}
}
}
