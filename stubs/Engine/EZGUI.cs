// Stand-in for EZ GUI (Above and Beyond Software's UI kit for Unity): the panels, texts,
// toggles, bars and scroll lists the game's scripts use, without drawing anything.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
}

public class SpriteText : MonoBehaviour
{
    public string Text = string.Empty;
}

public class UIProgressBar : MonoBehaviour
{
    public float Value;
}

public class UIStateToggleBtn : MonoBehaviour
{
    int state;

    public int StateNum { get { return state; } }

    public void SetToggleState(int s)
    {
        state = s;
    }
}

public interface IEZDragDrop
{
    object Data { get; set; }
}

public interface IUIListObject : IEZDragDrop
{
}

// one row of a scroll list: the prefab it was made from and its text
public class UIListItem : IUIListObject
{
    public GameObject prefab;
    public string text;

    public object Data { get; set; }
}

public class UIScrollList : MonoBehaviour
{
    public List<UIListItem> items = new List<UIListItem>();
    public float ScrollPosition;
    int selected = -1;

    public void ClearList(bool destroy)
    {
        items.Clear();
        selected = -1;
    }

    public IUIListObject CreateItem(GameObject prefab, string text)
    {
        UIListItem item = new UIListItem();
        item.prefab = prefab;
        item.text = text;
        items.Add(item);
        return item;
    }

    public void SetSelectedItem(int index)
    {
        selected = index;
    }

    public IUIListObject SelectedItem { get { return selected >= 0 && selected < items.Count ? items[selected] : null; } }
}
