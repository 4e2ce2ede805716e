// Replacement for the EZ GUI controls: input delegates, buttons, toggles, sliders, texts,
// scroll lists and panels. Not EZ GUI: written from what the project's code calls. Controls
// keep their state (text, colour, hidden, enabled, value, list items and selection); drawing
// and hit testing are left to the host.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, RELEASE_OFF, TAP, DRAG }

    public INPUT_EVENT evt;
    public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
    void OnInput(POINTER_INFO ptr);
}

public interface IUIListObject : IUIObject
{
    string Text { get; set; }
    int Index { get; set; }
}

public class SpriteText : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
    public float maxWidth = 0.0f;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public Color Color
    {
        get { return color; }
    }

    public void SetColor(Color c)
    {
        color = c;
    }
}

// The part every control shares: the input delegates, enabled and hidden state, colour, text
public abstract class ControlBase : MonoBehaviour, IUIObject
{
    public float width = 1.0f;
    public Color color = Color.white;
    public SpriteText m_spriteText = null;
    private bool m_hidden = false;
    private readonly List<EZInputDelegate> m_inputDelegates = new List<EZInputDelegate>();

    public virtual bool controlIsEnabled { get; set; } = true;

    // The control's label: a SpriteText on a child object
    public SpriteText spriteText
    {
        get
        {
            if (m_spriteText == null)
            {
                GameObject label = new GameObject("Text");
                label.transform.parent = transform;
                label.transform.localPosition = Vector3.zero;
                m_spriteText = label.AddComponent<SpriteText>();
            }
            return m_spriteText;
        }
    }

    public virtual string Text
    {
        get { return m_spriteText != null ? m_spriteText.Text : string.Empty; }
        set { spriteText.Text = value; }
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        m_inputDelegates.Add(del);
    }

    public void SetInputDelegate(EZInputDelegate del)
    {
        m_inputDelegates.Clear();
        m_inputDelegates.Add(del);
    }

    // A disabled control ignores input; an enabled one runs its delegates in the order added
    public virtual void OnInput(POINTER_INFO ptr)
    {
        if (!controlIsEnabled)
        {
            return;
        }

        ptr.targetObj = this;
        foreach (EZInputDelegate del in m_inputDelegates.ToArray())
        {
            del(ref ptr);
        }
    }

    public virtual void Hide(bool tf)
    {
        m_hidden = tf;
    }

    public bool IsHidden()
    {
        return m_hidden;
    }

    public void SetColor(Color c)
    {
        color = c;
    }
}

public class UIButton : ControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public CONTROL_STATE controlState = CONTROL_STATE.NORMAL;

    // A button's enabled flag is its state: disabled is the DISABLED state, enabled any other
    public override bool controlIsEnabled
    {
        get { return controlState != CONTROL_STATE.DISABLED; }
        set { controlState = value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED; }
    }

    public void SetControlState(CONTROL_STATE s)
    {
        controlState = s;
    }
}

// A button that a scroll list holds
public class UIListItem : UIButton, IUIListObject
{
    public int Index { get; set; }
}

public class UIStateToggleBtn : ControlBase
{
    public int stateCount = 2;
    public int StateNum { get; private set; }

    public void SetToggleState(int s)
    {
        StateNum = s % stateCount;
    }

    public void ToggleState()
    {
        SetToggleState(StateNum + 1);
    }
}

public class UISlider : ControlBase
{
    public float defaultValue = 0.0f;
    private float m_value = 0.0f;

    public float Value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}

public class UIProgressBar : ControlBase
{
}

public class UIScrollList : ControlBase
{
    public Vector2 viewableArea = new Vector2(1.0f, 1.0f);
    public bool IsDragging = false;
    private readonly List<IUIListObject> m_items = new List<IUIListObject>();
    private IUIListObject m_selectedItem = null;

    public float ScrollPosition { get; private set; }

    // The list items already in the scene: set, they join the list in order
    public GameObject[] sceneItems
    {
        set
        {
            foreach (GameObject go in value)
            {
                IUIListObject item = go.GetComponent<IUIListObject>();
                item.Index = m_items.Count;
                go.transform.parent = transform;
                m_items.Add(item);
            }
            RepositionItems();
        }
    }

    public int Count
    {
        get { return m_items.Count; }
    }

    public IUIListObject GetItem(int index)
    {
        return m_items[index];
    }

    public IUIListObject SelectedItem
    {
        get { return m_selectedItem; }
    }

    public void SetSelectedItem(int index)
    {
        m_selectedItem = m_items[index];
    }

    public void RemoveItem(int index, bool destroy)
    {
        IUIListObject item = m_items[index];
        m_items.RemoveAt(index);

        for (int i = index; i < m_items.Count; ++i)
        {
            m_items[i].Index = i;
        }

        if (m_selectedItem == item)
        {
            m_selectedItem = null;
        }

        if (destroy)
        {
            Destroy(item.gameObject);
        }
        RepositionItems();
    }

    // Lays the items out side by side, each as wide as its control
    public void RepositionItems()
    {
        float x = 0.0f;
        foreach (IUIListObject item in m_items)
        {
            ControlBase control = item as ControlBase;
            item.transform.localPosition = new Vector3(x, 0.0f, 0.0f);
            x += control != null ? control.width : 1.0f;
        }
    }

    public void ScrollListTo(float pos)
    {
        ScrollPosition = pos;
    }
}

public class UIPanelBase : MonoBehaviour
{
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
    public UIPanelBase CurrentPanel { get; private set; }

    // Dismisses the current panel and shows the given one
    public void BringIn(UIPanelBase panel)
    {
        CurrentPanel = panel;
    }
}
