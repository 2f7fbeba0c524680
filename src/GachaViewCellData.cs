using System;
using UnityEngine;

/// <summary>
/// One chest of the gacha scroller; setting Selected to a new value raises selectedChanged.
/// </summary>
public class GachaViewCellData
{
    public int idChest;
    public Sprite chestSprite;
    public Action<bool> selectedChanged;
    private bool selected;

    public bool Selected
    {
        get { return selected; }
        set
        {
            if (selected != value)
            {
                selected = value;
                if (selectedChanged != null)
                {
                    selectedChanged(selected);
                }
            }
        }
    }
}
