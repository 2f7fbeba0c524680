/*
 * Shows a loading screen with a progress bar, a random tip text and a random background image. The
 * progress value arrives through ActionWithParam or the Progress setter, which scales the loading
 * image to a fraction of the bar width cached in Start.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingView : BaseView 
{
	public LoadingViewParticles loadingViewParticles;
    public Image imgLoadingBar;
    public RectTransform loadingImage;
    [SerializeField]
    private List<Image> listImageLoading;
    private float width;
    [SerializeField]
    private Text txtTip;
    [SerializeField]
    private Image imgTip;
    [SerializeField]
    private Sprite[] arrSprite;

    private void Start()
    {
        // The bar's full width is cached once; Progress uses it as the 100% size.
        width = imgLoadingBar.GetComponent<RectTransform>().sizeDelta.x;
        Progress = 0;
    }
    public override void Setup(ViewParam param)
    {
        string[] arrText = ConfigManager.configDefault.lstTip.Split(';');
        // Tips are stored as one string separated by semicolons. One is chosen at random and
        // localized.
        txtTip.text ="<color=#ffd700>Tip: </color>"+ ScriptLocalization.Get(arrText[UnityEngine.Random.Range(0,arrText.Length)]);
    }
    void SetupAnimation()
    {
        imgTip.sprite=arrSprite[UnityEngine.Random.Range(0,arrSprite.Length)];
        imgTip.gameObject.SetActive(false);
        // The tip image starts one screen width to the right and slides to a quarter screen width
        // in 0.5 seconds.
        imgTip.gameObject.GetComponent<RectTransform>().anchoredPosition=new Vector2(Screen.width,0);
        imgTip.gameObject.SetActive(true);
        imgTip.gameObject.GetComponent<RectTransform>().DOAnchorPosX(Screen.width/4,0.5f);
    }

    public float Progress {
		// The value is a fraction of the cached width. With a width of 600 and a value of 0.5, the
		// image is 300 wide. Each set also plays the loading particles.
		set {
			loadingViewParticles.OnPlayParticlesLoadingView();
			loadingImage.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width * value);
		} 
	}
    public override void OnShow()
    {
        Progress = 0;
        SingletonMono<DialogManager>.instance.HideAllDialog();
        base.OnShow();
    }
    public override void PreShow()
    {
        SingletonMono<DialogManager>.instance.HideAllDialog();
    }
    public override void HideDone()
    {
        Progress = 0;
        // All loading images are hidden, then one is picked at random to show next time.
        listImageLoading.ForEach(x =>
        {
            x.gameObject.SetActive(false);
        });
        listImageLoading[UnityEngine.Random.Range(0, listImageLoading.Count)].gameObject.SetActive(true);
        base.HideDone();
    }
    public override void ActionWithParam(object param = null)
    {
        base.ActionWithParam(param);
        // param must be a boxed float, because the cast unboxes it.
        Progress = (float)param;
    }
}
