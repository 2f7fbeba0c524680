using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cell of one chest: shows its sprite and a highlight while its data is selected.
/// </summary>
public class GachaViewCellView : EnhancedScrollerCellView
{
    [SerializeField]
    private Image imgChest;
    [SerializeField]
    private GameObject goSelected;
    /// <summary>
    /// Set by the scroller control; told which cell became the selected one.
    /// </summary>
    public Action<EnhancedScrollerCellView> selected;
    private GachaViewCellData data;
    private GachaViewScrollerControl scrollerControl;

    public int DataIndex { get; private set; }

    /// <summary>
    /// Cells are recycled, so the handler is moved from the previous data to the new one.
    /// </summary>
    public void SetData(int dataIndex, GachaViewCellData data, GachaViewScrollerControl scrollerControl)
    {
        if (this.data != null)
        {
            this.data.selectedChanged -= SelectedChanged;
        }
        DataIndex = dataIndex;
        this.data = data;
        this.scrollerControl = scrollerControl;
        imgChest.sprite = data.chestSprite;
        data.selectedChanged += SelectedChanged;
        SelectedChanged(data.Selected);
    }

    public void OnBeingSelected()
    {
        if (selected != null)
        {
            selected(this);
        }
    }

    /// <summary>
    /// Tap on the cell: scrolls to this chest and selects it.
    /// </summary>
    public void OnClickChest()
    {
        scrollerControl.OnSelectedWeapon(DataIndex);
    }

    private void SelectedChanged(bool isSelected)
    {
        goSelected.SetActive(isSelected);
    }
}
