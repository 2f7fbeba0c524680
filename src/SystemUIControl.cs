using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared UI: sprites by name, rarity sprites, the loading image and the top bar.
/// </summary>
public class SystemUIControl : SingletonMono<SystemUIControl>
{
    public Sprite[] spriteUIArray;
    public Dictionary<string, Sprite> dicSpriteUI = new Dictionary<string, Sprite>();
    /// <summary>
    /// Indexed by rare.
    /// </summary>
    public Sprite[] arrSpriteBgRareMaterial, arrSpriteStarMaterial, arrSpriteStarSkin;
    public GameObject goLoadingImage;
    public TopBarControl topBarControl = new TopBarControl();

    protected override void Awake()
    {
        base.Awake();
        // Sprite names must be unique or Add throws.
        foreach (var item in spriteUIArray)
        {
            dicSpriteUI.Add(item.name, item);
        }
    }

    public void ToggleLoadingImage(bool isShow)
    {
        goLoadingImage.SetActive(isShow);
    }

    public void SetBgRareMaterial(Image imgBg, Image imgStar, int rare)
    {
        imgBg.sprite = arrSpriteBgRareMaterial[rare];
        imgStar.sprite = arrSpriteStarMaterial[rare];
    }

    public void SetRareSkin(Image imgStar, int rare)
    {
        imgStar.sprite = arrSpriteStarSkin[rare];
    }
}
