// Stand-in for the NGUI kit (global namespace), not the kit itself: the widgets, click events,
// tweens and helpers that src/ calls. Widgets keep their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
    public float fillAmount { get; set; } = 1;
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

/// <summary>A disabled button takes no click.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled { get; set; } = true;

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        UIButton button = GetComponent<UIButton>();
        // A listener on an object whose UIButton is disabled drops the click in this stub; NGUI's
        // listener does not check UIButton, and a disabled NGUI button blocks clicks by turning
        // its collider off instead.
        if (onClick != null && (button == null || button.isEnabled)) onClick(gameObject);
    }
}

public class UISlider : MonoBehaviour
{
    public float value { get; set; }
}

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
}

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}

public class UIScrollView : MonoBehaviour
{
    // Back to the start of the content.
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

/// <summary>Lays its children out in one column.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool repositionNow { get; set; }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(0, -i * cellHeight);
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

/// <summary>Runs from 0 to 1 (or back) over its duration in real time, then runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// This stub's tween defaults to 0.3 seconds and plays only once PlayForward or PlayReverse is
    /// called, with no delay or loop styles; NGUI's tween defaults to 1 second and plays whenever
    /// its component is enabled.
    /// </summary>
    public float duration = 0.3f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction = 1;
    bool playing;

    public void ResetToBeginning()
    {
        factor = direction < 0 ? 1 : 0;
        OnUpdate(factor, false);
    }

    public void PlayForward() { direction = 1; playing = true; }
    public void PlayReverse() { direction = -1; playing = true; }

    void Update()
    {
        if (!playing) return;
        factor = Mathf.Lerp(0, 1, factor + direction * Time.unscaledDeltaTime / duration);
        bool finished = direction > 0 ? factor >= 1 : factor <= 0;
        OnUpdate(factor, finished);
        if (!finished) return;
        playing = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from + (to - from) * factor; }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static void Set(List<EventDelegate> list, Callback call)
    {
        list.Clear();
        list.Add(new EventDelegate(call));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
