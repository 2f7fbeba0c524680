/*
 * Base behaviour for a canvas dialog whose Show and Hide each run a coroutine of overridable
 * hooks. Show sets the canvas sorting order, activates the object, stops any running show or hide,
 * calls Setup(param), then runs PreShow, OnShow, the child animation's ShowAnimation and ShowDone,
 * and then the callback. Hide runs the matching hide hooks and deactivates the object last. Awake
 * must run before Show or Hide, since it caches the canvas and the BaseDialogAnimation found on
 * this object or a child; without that animation the coroutines throw.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(GraphicRaycaster))]
public class BaseDialog : MonoBehaviour
{
    /// <summary>
    /// Becomes true only in ShowDone and false only in HideDone, so overrides of those methods must
    /// call base to keep it right.
    /// </summary>
    public bool isActive = false;
    public DialogIndex index;

    private BaseDialogAnimation animationDialog;
    private Canvas canvas;
    private IEnumerator progessShow, progessHide;

    protected virtual void Awake()
    {
        this.canvas = gameObject.GetComponent<Canvas>();
        this.animationDialog = this.GetComponentInChildren<BaseDialogAnimation>();
    }

    public void Show(int sortOder, DialogParam param = null, Action callback = null)
    {
        this.canvas.sortingOrder = sortOder;
        // Activation comes before StartCoroutine because Unity cannot start a coroutine on an
        // inactive object.
        gameObject.SetActive(true);
        // Stops a show or hide still running, so an older hide cannot deactivate this show.
        if (progessShow != null) StopCoroutine(progessShow);
        if (progessHide != null) StopCoroutine(progessHide);
        // Param may be null when the caller passes none, so Setup overrides must accept null.
        this.Setup(param);
        // The stored enumerator lets a later Show or Hide stop this sequence.
        StartCoroutine(progessShow = ProgessShow(callback));
    }

    private IEnumerator ProgessShow(Action callback = null)
    {
        this.PreShow();
        // Each yield returns control, so the following steps run on a later frame.
        yield return new WaitForSeconds(0f);
        this.OnShow();
        this.animationDialog.ShowAnimation();
        yield return new WaitForSeconds(0f);
        this.ShowDone();
        if (callback != null)
        {
            callback();
        }
    }

    public void Hide(Action callback = null)
    {
        if (progessHide != null) StopCoroutine(progessHide);
        StartCoroutine(progessHide = ProgessHide(callback));
    }

    private IEnumerator ProgessHide(Action callback = null)
    {
        this.PreHide();
        yield return new WaitForSeconds(0f);
        this.OnHide();
        this.animationDialog.HideAnimation();
        yield return new WaitForSeconds(0f);
        this.HideDone();
        if (callback != null)
        {
            callback();
        }
        // Deactivation stops this object's coroutines, so it must stay the final step, after
        // HideDone and the callback.
        this.gameObject.SetActive(false);
    }

    public virtual void Setup() { }
    public virtual void Setup(DialogParam param) { }
    public virtual void PreShow() { }
    public virtual void OnShow() { }

    public virtual void ShowDone()
    {
        this.isActive = true;
    }

    public virtual void PreHide() { }
    public virtual void OnHide() { }

    public virtual void HideDone()
    {
        this.isActive = false;
    }

    public virtual void OnBackAndroid()
    { }
}
