/*
 * Drives a scrolling strip of chest cells built from the chest config table and tracks which chest
 * is selected. The scroller calls back through the IEnhancedScrollerDelegate methods for cell
 * count, size and views, while snaps, jumps and arrow-style changes all go through the
 * CurrentJumpIndex setter. That setter wraps the index and derives the selected chest as the cell
 * after the jump target. Awake must run before Setup, because it registers this object as the
 * scroller's delegate and subscribes to snap events.
 */
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

public class GachaViewScrollerControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    private List<GachaViewCellData> listData;
    [SerializeField]
    private EnhancedScroller myScroller;
    [SerializeField]
    private GachaViewCellView gachaCellViewPrefab;
    [SerializeField]
    private GachaView gachaView;
    /// <summary>
    /// Index and chest id of the selected cell, kept one step after currentJumpIndex.
    /// </summary>
    private int currentChestIndex;
    private int currentChestId;
    private int currentJumpIndex;
    public int CurrentJumpIndex
    {
        get { return currentJumpIndex; }
        // The jump index wraps at both ends, and the selected chest is the next cell, also
        // wrapped. With five cells, setting -1 gives a jump index of 4 and a chest index of 0;
        // setting 2 gives 2 and 3. listData must already be filled.
        set
        {
            if (value < 0)
            {
                currentJumpIndex = listData.Count - 1;
            }
            else if (value >= listData.Count)
            {
                currentJumpIndex = 0;
            }
            else
            {
                currentJumpIndex = value;
            }
            currentChestIndex = currentJumpIndex + 1;
            if (currentChestIndex >= listData.Count)
            {
                currentChestIndex = 0;
            }
            currentChestId = listData[currentChestIndex].idChest;
            GachaViewCellView cellView = myScroller.GetCellViewAtIndex(currentChestIndex) as GachaViewCellView;
            // The cell view can be missing when that index is not among the active views, so
            // selection is shown only if it exists.
            if (cellView)
            {
                cellView.OnBeingSelected();
            }
        }
    }

    void Awake()
    {
        myScroller.Delegate = this;
        myScroller.scrollerSnapped += WeaponScrollSnapped;
    }

    public void Setup()
    {
        // The list is built once from the chest records. Later calls keep it and only clear each
        // cell's selectedChanged handler before reloading.
        if (listData == null)
        {
            listData = new List<GachaViewCellData>();
            foreach (ConfigChestRecord config in ConfigManager.configChest.records)
            {
                GachaViewCellData data = new GachaViewCellData();
                data.idChest = config.id;
                data.chestSprite = SingletonMono<SystemUIControl>.instance.dicSpriteUI[config.prefab_name];
                listData.Add(data);
            }
        }
        else
        {
            for (int i = 0; i < listData.Count; i++)
            {
                listData[i].selectedChanged = null;
            }
        }
        myScroller.ReloadData();
        myScroller.RefreshActiveCellViews();
        // Reload and refresh come before the jump so the scroller knows the new cell count.
        JumpToCurrentWeaponIndex();
    }

    private void CurrentWeaponOnSelect()
    {
        GachaViewCellView cellView = myScroller.GetCellViewAtIndex(currentChestIndex) as GachaViewCellView;
        if (cellView)
        {
            cellView.OnBeingSelected();
        }
    }
    public void RefreshCells()
    {
        myScroller.RefreshActiveCellViews();
    }

    private void JumpToCurrentWeaponIndex()
    {
        // Setting -1 wraps the jump index to the last cell, so the selected chest becomes cell 0.
        CurrentJumpIndex = -1;
        myScroller.JumpToDataIndex(
               CurrentJumpIndex, 0, 0, true, EnhancedScroller.TweenType.immediate, 0f, delegate
               {
                   myScroller.RefreshListActiveCellView();
                   CurrentWeaponOnSelect();
               });
    }
    private void WeaponScrollSnapped(EnhancedScroller scroller, int _snapCellViewIndex, int _snapDataIndex, EnhancedScrollerCellView cellView)
    {
        // Subtracting one makes the selected chest the cell the scroller snapped to.
        CurrentJumpIndex = _snapDataIndex - 1;
    }
    private void CellViewSelected(EnhancedScrollerCellView cellView)
    {
        if (cellView)
        {
            int index = (cellView as GachaViewCellView).DataIndex;

            // clear the selected index on all the cell datas so that
            // only the cell data matching this index is selected
            for (int i = 0; i < listData.Count; i++)
            {
                listData[i].Selected = (index == i);
            }
        }
    }


    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        GachaViewCellView cellView = scroller.GetCellView(gachaCellViewPrefab) as GachaViewCellView;
        // Every cell view handed out gets CellViewSelected as its callback, so a tap on any cell
        // updates the Selected flag on all data items.
        cellView.selected = CellViewSelected;
        cellView.SetData(dataIndex, listData[dataIndex], this);
        return cellView;
    }
    #region EnhacedScrollerDelegate Implement
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell is 350 units along the scroll axis.
        return 350;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return listData.Count;
    }

    #endregion
    public void OnChangeSelectedWeapon(int index)
    {
        // index is a step, such as +1 or -1. Stepping past either end wraps around through the
        // setter, then the scroller jumps at once.
        CurrentJumpIndex += index;
        myScroller.JumpToDataIndex(
            CurrentJumpIndex, 0, 0, true, EnhancedScroller.TweenType.immediate, 0f, delegate
            {
                myScroller.RefreshListActiveCellView();
                CurrentWeaponOnSelect();
            });
    }

    public void OnSelectedWeapon(int index)
    {
        // index is the chest cell to select. The jump target is one before it, so the setter puts
        // the selected chest back at index; the jump animates linearly over 0.1 seconds.
        CurrentJumpIndex = index - 1;
        myScroller.JumpToDataIndex(
            CurrentJumpIndex, 0, 0, true, EnhancedScroller.TweenType.linear, .1f, delegate
            {
                myScroller.RefreshListActiveCellView();
                CurrentWeaponOnSelect();
            });
    }
}
