// Replacement for NGUI (a paid asset no registry serves): a text widget; the text is kept as set, its printed size estimated.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] int mSpacingX = 0;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    // NGUI's inline codes: colours [rrggbb] [aa] [-], styles [b] [i] [u] [s] [c] [sub] [sup], links [url=..][/url].
    static readonly Regex Codes = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|[0-9a-fA-F]{2}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");
    static readonly Regex Links = new Regex(@"\[url=([^\]]*)\](.*?)\[/url\]", RegexOptions.Singleline);

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }

    // The text without NGUI's inline codes, as the player reads it.
    string printedText { get { return Codes.Replace(mText, ""); } }

    // Rough size of the printed text: a full-width character is fontSize wide, any other half of it, plus spacing.
    public Vector2 printedSize
    {
        get
        {
            string[] lines = printedText.Split('\n');
            float w = 0f;
            foreach (string line in lines)
            {
                float lw = 0f;
                foreach (char c in line) lw += (c < 0x2E80 ? mFontSize * 0.5f : mFontSize) + mSpacingX;
                w = Mathf.Max(w, lw);
            }
            return new Vector2(w, lines.Length * mFontSize);
        }
    }

    // The link under a world position: with one link it is that one, else the one at that share of the text's width.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        MatchCollection links = Links.Matches(mText);
        if (links.Count == 0) return null;
        if (links.Count == 1) return links[0].Groups[1].Value;
        Vector3[] c = worldCorners;
        float span = c[2].x - c[0].x;
        float share = span > 0f ? Mathf.Clamp01((worldPos.x - c[0].x) / span) : 0f;
        int index = Mathf.FloorToInt(share * printedText.Length);
        int printed = 0, raw = 0;
        foreach (Match m in links)
        {
            printed += Codes.Replace(mText.Substring(raw, m.Index - raw), "").Length;
            int len = Codes.Replace(m.Groups[2].Value, "").Length;
            if (index >= printed && index < printed + len) return m.Groups[1].Value;
            printed += len;
            raw = m.Index + m.Length;
        }
        return null;
    }
}
