// Stand-in for the NGUI UI library: the widgets the scripts use, holding their state (text,
// sprite names, colours, values) with nothing drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour { }

public class UIWidget : UIRect
{
    public Color color = Color.white;

    /// <summary>Sizes a widget to its art; the art is blank, so there is nothing to size.</summary>
    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public string text;
    public Color effectColor;
    public Effect effectStyle;
    public int fontSize;
}

public class UIPanel : UIRect
{
    public int depth;
    public Vector2 clipOffset;
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
    [SerializeField] private bool mIsEnabled = true;
    public string normalSprite;
    public Sprite normalSprite2D;

    public virtual bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; }
    }
}

/// <summary>A method on a script that a widget calls back, as wired in the scene.</summary>
[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (target != null) EngineHost.Run(target, EngineHost.FindMethod(target.GetType(), methodName), null);
    }
}

public class UIProgressBar : UIWidgetContainer
{
    [SerializeField] private float mValue = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>Kept between 0 and 1; a change calls onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float clamped = value < 0f ? 0f : value > 1f ? 1f : value;
            if (clamped == mValue) return;
            mValue = clamped;
            foreach (EventDelegate d in onChange.ToArray()) d.Execute();
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] private string mValue = string.Empty;

    /// <summary>The typed text; the input's label shows it.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? string.Empty;
            if (label != null) label.text = mValue;
        }
    }
}

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;

    /// <summary>Lines the active children up in one row, one cell apart.</summary>
    public virtual void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
    }
}

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    [SerializeField] private float mFactor;
    bool playing;

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    public void PlayForward()
    {
        playing = true;
        enabled = true;
    }

    void Update()
    {
        if (!playing) return;
        tweenFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (tweenFactor >= 1f) playing = false;
    }
}

public class TweenAlpha : UITweener { }
