// Stand-in for the NGUI kit's widgets: what a screen shows (label text, sprite names, textures,
// colours and alpha) is kept on the component, where the host reads it; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    public string text = "";
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;

    /// <summary>The text as shown: NGUI's [rrggbb] and [-] colour codes taken out.</summary>
    public string processedText
    {
        get { return System.Text.RegularExpressions.Regex.Replace(text ?? "", @"\[([0-9a-fA-F]{6}|-)\]", ""); }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector4 clipRange = new Vector4(0, 0, 10000, 10000);

    /// <summary>Whether the widget's centre lies inside the panel's clip area.</summary>
    public bool IsVisible(UIWidget w)
    {
        Vector3 p = w.transform.position - transform.position;
        return Mathf.Abs(p.x - clipRange.x) <= clipRange.z / 2 && Mathf.Abs(p.y - clipRange.y) <= clipRange.w / 2;
    }
}

public struct Vector4
{
    public float x, y, z, w;
    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Camera uiCamera;
    public Side side = Side.Center;
}
