using System.Collections.Generic;

/// <summary>
/// Top bar state: the stack of visited views, whose last entry is the current view.
/// </summary>
[System.Serializable]
public class TopBarControl
{
    public List<ViewIndex> listViewToBack = new List<ViewIndex>();
}
