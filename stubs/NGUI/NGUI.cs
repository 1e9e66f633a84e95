// Stand-in for the NGUI user-interface library: widgets with a size, colour and depth (nothing is
// drawn), the text field, the grid and the two tweens that the game's scripts use.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth, width = 100, height = 100;
}

public class UILabel : UIWidget { public string text = ""; }

public class UISprite : UIWidget { }

public class UIInput : MonoBehaviour { public string value = ""; }

public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200, cellHeight = 200;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int i = 0, perLine = maxPerLine > 0 ? maxPerLine : int.MaxValue;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(i % perLine * cellWidth, -(i / perLine) * cellHeight, 0);
            i++;
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;
    bool running;
    protected abstract Vector3 Current { get; set; }

    protected static T Begin<T>(GameObject go, float duration, Vector3 target) where T : UITweener, new()
    {
        T t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.from = t.Current;
        t.to = target;
        t.duration = duration;
        t.elapsed = 0;
        t.running = duration > 0;
        if (!t.running) t.Current = target;
        return t;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        running = elapsed < duration;
        Current = Vector3.Lerp(from, to, elapsed / duration);
    }
}

public class TweenScale : UITweener
{
    protected override Vector3 Current { get => transform.localScale; set => transform.localScale = value; }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale) => Begin<TweenScale>(go, duration, scale);
}

public class TweenPosition : UITweener
{
    protected override Vector3 Current { get => transform.localPosition; set => transform.localPosition = value; }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) => Begin<TweenPosition>(go, duration, pos);
}

public static class NGUIMath
{
    // World bounds of the active widgets in the tree: each a width x height rectangle times its
    // lossy scale, centred at its world position.
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
        void Grow(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var w = t.GetComponent<UIWidget>();
            if (w != null)
            {
                // Rotation is ignored here, while NGUI takes each widget's rotated world corners.
                Vector3 p = t.position, s = t.lossyScale;
                float hx = w.width * Math.Abs(s.x) / 2, hy = w.height * Math.Abs(s.y) / 2;
                x0 = Math.Min(x0, p.x - hx); x1 = Math.Max(x1, p.x + hx);
                y0 = Math.Min(y0, p.y - hy); y1 = Math.Max(y1, p.y + hy);
            }
            foreach (Transform c in t) Grow(c);
        }
        Grow(trans);
        // With no active widget this returns zero bounds at the origin; NGUI returns zero-size
        // bounds centred on trans's position.
        if (x0 > x1) return new Bounds();
        return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, 0), new Vector3(x1 - x0, y1 - y0, 0));
    }
}
