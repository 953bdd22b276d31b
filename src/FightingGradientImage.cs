/*
 * Sets a two-color gradient on a material by writing its _TopColor and _BottomColor shader
 * properties, falling back to the material of the RawImage on the same GameObject when none is
 * assigned. ApplyColor and the apply presets write both colors and remember them in
 * currentTopColor and currentBotColor. SetColor writes without remembering, and the getters read
 * back from the material. Fade and Resume work only on the remembered pair, stepping its alpha
 * down to zero or setting it back to one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FightingGradientImage : MonoBehaviour
{
    /// <summary>
    /// May be left empty in the inspector. Every method that checks it fills it from a RawImage
    /// component, so that component must then exist on this GameObject.
    /// </summary>
    [SerializeField] private Material _material;
    [Header("GRADIENT")] [SerializeField]
    private Gradient _gradient = new Gradient()
    {
        colorKeys = new GradientColorKey[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) }
    };

    /// <summary>
    /// Last pair set through ApplyColor. Fade and Resume start from these, so colors written by
    /// SetColor are never faded and are overwritten by the next Resume.
    /// </summary>
    Color currentTopColor = new Color();
    Color currentBotColor = new Color();
    public static int tweenId = 0;
    
    public void TweenBackColor(int page, float time)
    {
    }

    public void ApplyColor(Gradient gradient, Color pTopColor, Color pBottomColor)
    {
        Color topColor = pTopColor;
        Color botColor = pBottomColor;

        currentTopColor = topColor;
        currentBotColor = botColor;

        if (_material == null)
        {
            _material = GetComponent<RawImage>().material;
        }

        _material.SetColor("_TopColor", topColor);
        _material.SetColor("_BottomColor", botColor);
    }

    public void SetColor(Color top, Color bot)
    {
        if (_material == null)
        {
            _material = GetComponent<RawImage>().material;
        }

        _material.SetColor("_TopColor", top);
        _material.SetColor("_BottomColor", bot);
    }

    public Color GetColorTop()
    {
        if (_material == null)
        {
            _material = GetComponent<RawImage>().material;
        }

        return _material.GetColor("_TopColor");
    }

    public Color GetColorBot()
    {
        if (_material == null)
        {
            _material = GetComponent<RawImage>().material;
        }

        return _material.GetColor("_BottomColor");
    }

    public void Resume()
    {
        currentTopColor = new Color(currentTopColor.r, currentTopColor.g, currentTopColor.b, 1);
        currentBotColor = new Color(currentBotColor.r, currentBotColor.g, currentBotColor.b, 1);
        _material.SetColor("_TopColor", currentTopColor);
        _material.SetColor("_BottomColor", currentBotColor);
    }

    /// <summary>
    /// Each call starts another coroutine, so overlapping fades each subtract their own step from
    /// the same fields.
    /// </summary>
    public void Fade(float time)
    {
        StartCoroutine(FadeColor(time, 10));
    }

    System.Collections.IEnumerator FadeColor(float duration, int times)
    {
        // With times 10 each step removes 0.1 alpha and waits duration/10, so Fade(2) from alpha 1
        // takes about ten steps of 0.2 s. Mathf.Max keeps alpha at or above zero, so the loop,
        // which only tests the top alpha, ends.
        float alpha_interval = (1.0f / times);
        float interval = duration / times;

        while (currentTopColor.a > 0)
        {
            currentTopColor = new Color(currentTopColor.r, currentTopColor.g, currentTopColor.b, Mathf.Max(0f, currentTopColor.a - alpha_interval));
            currentBotColor = new Color(currentBotColor.r, currentBotColor.g, currentBotColor.b, Mathf.Max(0f, currentBotColor.a - alpha_interval));
            _material.SetColor("_TopColor", currentTopColor);
            _material.SetColor("_BottomColor", currentBotColor);
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Every preset passes the same top color and differs only in the bottom one. Each goes through
    /// ApplyColor, so Fade and Resume see the new pair.
    /// </summary>
    public void applyDarkBlue()
    {
        var topColor = new Color(0.011764706f, 0.15294118f, 0.38039216f);
        var botColor = new Color(0.0f, 0.22745098f, 0.5058824f);
        this.ApplyColor(this._gradient, topColor, botColor);
    }

    public void applyPurple()
    {
        var topColor = new Color(0.011764706f, 0.15294118f, 0.38039216f);
        var botColor = new Color(0.32941177f, 0.11764706f, 0.627451f);
        this.ApplyColor(this._gradient, topColor, botColor);
    }

    public void applayRed()
    {
        var topColor = new Color(0.011764706f, 0.15294118f, 0.38039216f);
        var botColor = new Color(0.7490196f, 0.11764706f, 0.73333335f);
        this.ApplyColor(this._gradient, topColor, botColor);
    }

    public void applyLightBlue()
    {
        var topColor = new Color(0.011764706f, 0.15294118f, 0.38039216f);
        var botColor = new Color(0.39215687f, 0.43137255f, 0.38039216f);
        this.ApplyColor(this._gradient, topColor, botColor);
    }

    public void applyGreen()
    {
        var topColor = new Color(0.011764706f, 0.15294118f, 0.38039216f);
        var botColor = new Color(0.0f, 0.77254903f, 0.7882353f);
        this.ApplyColor(this._gradient, topColor, botColor);
    }
}
