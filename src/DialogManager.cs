using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the dialogs of listDialog, each new one above those already shown.
/// </summary>
public class DialogManager : SingletonMono<DialogManager>
{
    public List<BaseDialog> listDialog = new List<BaseDialog>();
    /// <summary>
    /// Sorting order given to the last shown dialog.
    /// </summary>
    public int currentSortOrder = 10;
    private List<BaseDialog> listDialogShow = new List<BaseDialog>();

    public void ShowDialog(DialogIndex index, DialogParam param = null)
    {
        BaseDialog dialog = listDialog.Find(x => x.index == index);
        listDialogShow.Remove(dialog);
        listDialogShow.Add(dialog);
        currentSortOrder++;
        dialog.Show(currentSortOrder, param);
    }

    /// <summary>
    /// Does nothing when that dialog is not shown.
    /// </summary>
    public void HideDialog(DialogIndex index, Action callback)
    {
        BaseDialog dialog = listDialogShow.Find(x => x.index == index);
        if (dialog != null)
        {
            listDialogShow.Remove(dialog);
            dialog.Hide(callback);
        }
    }

    public void HideAllDialog()
    {
        foreach (BaseDialog dialog in listDialogShow)
        {
            dialog.Hide();
        }
        listDialogShow.Clear();
    }
}
