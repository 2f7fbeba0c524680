using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one view of listView at a time.
/// </summary>
public class ViewManager : SingletonMono<ViewManager>
{
    public List<BaseView> listView = new List<BaseView>();
    public BaseView currentView;

    public void SwitchView(ViewIndex index, Action callback)
    {
        SwitchView(index, null, callback);
    }

    /// <summary>
    /// Hides the current view and shows the one with this index; switching to the current view does
    /// nothing. The index moves to the end of the back stack, whose last entry is the view shown.
    /// </summary>
    public void SwitchView(ViewIndex index, ViewParam param = null, Action callback = null)
    {
        BaseView view = listView.Find(x => x.viewIndex == index);
        if (view == currentView)
        {
            return;
        }
        if (currentView != null)
        {
            currentView.Hide();
        }
        currentView = view;
        view.Show(param, callback);
        List<ViewIndex> listViewToBack = SingletonMono<SystemUIControl>.instance.topBarControl.listViewToBack;
        listViewToBack.Remove(index);
        listViewToBack.Add(index);
    }
}
