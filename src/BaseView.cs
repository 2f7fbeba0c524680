/*
 * Base for screens that are shown and hidden in timed steps. Show activates the object and runs
 * Setup with the parameter, then a coroutine calls PreShow, waits 0.1 s, calls OnShow and the
 * child animation, waits 0.1 s, and calls ShowDone and the callback. Hide mirrors this with the
 * hide hooks and deactivates the object last, after its callback. Subclasses override the empty
 * virtual hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseView : MonoBehaviour {//Common a view

public ViewIndex viewIndex;

private BaseViewAnimation animationView;

private IEnumerator progessShow, progessHide;

public void Show(ViewParam param = null, System.Action callback = null){
	gameObject.SetActive (true);
	// Stops a show or hide still running, so an older hide cannot deactivate this show.
	if (progessShow != null) StopCoroutine (progessShow);
	if (progessHide != null) StopCoroutine (progessHide);
	Setup (param);
	StartCoroutine(progessShow = ProgessShow(callback));
}

IEnumerator ProgessShow(System.Action callback = null){
	PreShow ();
	yield return new WaitForSeconds (0.1f);
	OnShow ();
	animationView.ShowAnimation ();
	yield return new WaitForSeconds(0.1f);
	ShowDone ();
	if (callback != null) {
		callback ();
	}	
}

public void Hide(System.Action callback = null){
	if (progessHide != null) StopCoroutine (progessHide);
	StartCoroutine(progessHide = ProgessHide(callback));
}

IEnumerator ProgessHide(System.Action callback = null){
	PreHide ();
	yield return new WaitForSeconds (0.1f);
	OnHide ();
	animationView.HideAnimation ();
	yield return new WaitForSeconds(0.1f);
	HideDone ();
	if (callback != null) {
		callback ();
	}	
	gameObject.SetActive (false);
}

public virtual void Setup(){
}

public virtual void Setup(ViewParam param){
}

public virtual void PreShow(){
}

public virtual void OnShow(){
}

public virtual void ShowDone(){
}

public virtual void PreHide(){
}

public virtual void OnHide(){
}

public virtual void HideDone(){
}

public virtual void ActionWithParam(object param = null){
}

public virtual void OnBackAndroid(){
}

/// <summary>
/// Subclasses that override Awake need to call this base, since the show and hide coroutines use
/// animationView without a null check.
/// </summary>
protected virtual void Awake(){
	animationView = GetComponentInChildren<BaseViewAnimation> ();
}
}
