// Stands in for the NGUI interface plug-in (widgets, buttons, toggles, inputs, event listener, layout) and Unity's colliders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class Collider : Behaviour { }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }
}

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    Color mColor = Color.white;
    public int width = 100, height = 100, depth;
    public Color color { get => mColor; set => mColor = value; }
    public override float alpha { get => mColor.a; set => mColor.a = Mathf.Clamp01(value); }
    // No art here, so the size stays as it is.
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    string mText = "";
    public int fontSize = 20;
    public int maxWidth;
    public bool supportEncoding = true;
    public string text { get => mText; set => mText = value ?? ""; }
    public void SetCurrentSelection() { if (UIPopupList.current != null) text = UIPopupList.current.value; }
}

public class UISprite : UIWidget
{
    float mFill = 1f;
    public string spriteName;
    public UIAtlas atlas;
    public bool isGray;
    public float fillAmount { get => mFill; set => mFill = Mathf.Clamp01(value); }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    public int depth;
    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour
{
    public Font dynamicFont = new Font();
    public Material material => dynamicFont.material;
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public bool oneShot;

    public EventDelegate(Callback call) { callback = call; }
    public void Execute() => callback?.Invoke();

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate d = list.FirstOrDefault(x => x.callback == callback);
        if (d != null) return d;
        d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate d = list[i];
            d.Execute();
            if (i >= list.Count) break;
            if (list[i] != d) continue;
            if (d.oneShot) list.RemoveAt(i); else i++;
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public VoidDelegate onClick;
    public BoolDelegate onPress, onSelect;
    public VectorDelegate onDrag;

    void OnClick() => onClick?.Invoke(gameObject);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnSelect(bool selected) => onSelect?.Invoke(gameObject, selected);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);

    /// <summary>
    /// NGUI's Get adds a UIEventListener when the object has none; this stub only looks one up, so
    /// on an object without the component it returns null and assigning a handler throws.
    /// </summary>
    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>();
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool mEnabled = true;
    string mNormal;
    public bool isEnabled { get => enabled && mEnabled; set => mEnabled = value; }
    public string normalSprite
    {
        get => mNormal;
        set { mNormal = value; if (gameObject.Existing(typeof(UISprite)) is UISprite s) s.spriteName = value; }
    }

    void OnClick()
    {
        if (!isEnabled || current != null) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UIWidget activeSprite;
    bool state;

    public bool value
    {
        get => state;
        set
        {
            if (state == value) return;
            state = value;
            if (activeSprite) activeSprite.alpha = value ? 1f : 0f;
            if (value && group != 0)
                foreach (UIToggle t in list.ToList()) if (t != this && t.group == group) t.value = false;
            UIToggle prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }

    void OnEnable() => list.Add(this);
    void OnDisable() => list.Remove(this);
    void OnClick() { if (enabled) value = group != 0 || !value; }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public string defaultText = "";
    public bool isSelected;
    string mValue = "";
    UILabel mLabel;

    public UILabel label
    {
        get
        {
            if (!mLabel) { mLabel = transform.Find("Label").GetComponent<UILabel>(); mLabel.text = mValue; }
            return mLabel;
        }
        set => mLabel = value;
    }

    public string value
    {
        get => mValue;
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            if (mLabel) mLabel.text = value;
            UIInput prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue;

    public string value
    {
        get => mValue;
        set
        {
            if (mValue == value) return;
            mValue = value;
            UIPopupList prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }
    public void AddItem(string text) => items.Add(text);
    public void Clear() => items.Clear();
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            value = Mathf.Clamp01(value);
            if (mValue == value) return;
            mValue = value;
            UIProgressBar prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = prev; }
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();
    public OnReposition onReposition;
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
            t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
            i++;
        }
        onReposition?.Invoke();
    }

    public void AddChild(Transform t)
    {
        t.parent = transform;
        Reposition();
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
    public OnReposition onReposition;
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    // Children have no measured size here, so each cell is taken as its widget's size (100 when none).
    public void Reposition()
    {
        float y = 0;
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            UIWidget w = t.GetComponentsInChildren<UIWidget>().FirstOrDefault();
            int col = columns > 0 ? i % columns : i;
            if (columns > 0 && col == 0 && i > 0) y -= (w != null ? w.height : 100) + padding.y;
            t.localPosition = new Vector3(col * ((w != null ? w.width : 100) + padding.x), y, t.localPosition.z);
            i++;
        }
        onReposition?.Invoke();
    }
}

public class UIScrollView : MonoBehaviour
{
    internal Vector2 dragAmount;
    /// <summary>
    /// The updateScrollbars argument is ignored and nothing moves: the stub only stores the two
    /// amounts, each clamped to 0..1. NGUI's scroll view moves its panel's content to match the
    /// amounts.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars) => dragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
    public void ResetPosition() => SetDragAmount(0f, 0f, false);
    public void UpdatePosition() => SetDragAmount(dragAmount.x, dragAmount.y, false);
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    bool playing = true;
    public bool isPlaying => playing && enabled;
    public void Play() { playing = true; enabled = true; }
    public void Pause() => playing = false;
    // Called members for the forge's lights: a run that does not loop ends after frames/framesPerSecond.
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public int frames = 8;
    float elapsed;
    public void ResetToBeginning() => elapsed = 0f;
    /// <summary>
    /// Frames are only counted against the clock here and no sprite name is ever set. A looping run
    /// does nothing at all, unlike NGUI, which steps the sprite's name through the frames.
    /// </summary>
    void Update()
    {
        if (!playing || loop) return;
        elapsed += Time.deltaTime;
        if (elapsed < (float)frames / framesPerSecond) return;
        playing = false;
        EventDelegate.Execute(onFinished);
    }
}

// The tooltip: one label shown while a button is held.
public class UITooltip : MonoBehaviour
{
    static UILabel label;
    public static void Show(string text)
    {
        if (!label) { label = new GameObject("UITooltip").AddComponent<UILabel>(); Object.DontDestroyOnLoad(label.gameObject); }
        label.text = text;
        label.gameObject.SetActive(true);
    }
    public static void Hide() { if (label) label.gameObject.SetActive(false); }
}

public class UIDragDropItem : MonoBehaviour
{
    internal bool dragging;
    protected virtual void OnDragDropStart() => dragging = true;
    protected virtual void OnDragDropRelease(GameObject surface) => dragging = false;
    internal void DragTo(GameObject surface)
    {
        OnDragDropStart();
        if (this) OnDragDropRelease(surface);
    }
}

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    static Camera mMain;

    // No scene holds a camera here: the interface camera stands at the origin, kept across scenes.
    public static Camera mainCamera
    {
        get
        {
            if (!mMain)
            {
                GameObject g = new GameObject("UICamera");
                DontDestroyOnLoad(g);
                mMain = g.AddComponent<Camera>();
            }
            return mMain;
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        GameObject g = EngineHost.MakeChild(parent, "GameObject", true);
        g.layer = parent.layer;
        return g;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject g = Object.Instantiate(prefab, parent != null ? parent.transform : null);
        if (parent != null) g.layer = parent.layer;
        g.transform.localPosition = Vector3.zero;
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = Vector3.one;
        return g;
    }

    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
    /// <summary>
    /// NGUI adds a BoxCollider sized to the object's widgets, or resizes the one already there.
    /// This stub only returns an existing BoxCollider and changes nothing, so on an object without
    /// one it returns null.
    /// </summary>
    public static BoxCollider AddWidgetCollider(GameObject go) => go.GetComponent<BoxCollider>();

    public static void Destroy(Object obj)
    {
        if (obj is GameObject g && g) g.transform.parent = null;
        Object.Destroy(obj);
    }
}

// Types its label's text out, a character at a time on the frame clock, then runs onFinished.
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    UILabel label;
    string full = "";
    int offset;
    float next;
    bool reset = true, active = true;

    public void ResetToBeginning()
    {
        reset = true;
        active = true;
    }

    void Update()
    {
        if (!active) return;
        if (reset)
        {
            reset = false;
            label = GetComponent<UILabel>();
            full = label.text;
            offset = 0;
            next = Time.time;
        }
        while (offset < full.Length && next <= Time.time)
        {
            offset++;
            next += 1f / charsPerSecond;
        }
        label.text = full.Substring(0, offset);
        if (offset < full.Length) return;
        active = false;
        EventDelegate.Execute(onFinished);
    }
}
