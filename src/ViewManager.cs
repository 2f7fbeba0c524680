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
    /// nothing. The index is pushed on the back stack when absent.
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
        if (!listViewToBack.Contains(index))
        {
            listViewToBack.Add(index);
        }
    }
}
