/*
 * Blends hue from a start color toward an end color: set m_StartColor and m_EndColor, then call
 * StartHSV to cache both as HSV, and only then call ChangeColorHSV(t) for each step.
 */
using UnityEngine;

public static class ColorHSV
{
    /// <summary>
    /// 起始颜色
    /// </summary>
    public static Color m_StartColor;
    /// <summary>
    /// 最终颜色
    /// </summary>
    public static Color m_EndColor;

    static float startColorH;
    static float startColorS;
    static float startColorV;

    static float endColorH;
    static float endColorS;
    static float endColorV;

    //开始转换
    public static void StartHSV( )
    {
        Color.RGBToHSV( m_StartColor , out startColorH , out startColorS , out startColorV );
        Color.RGBToHSV( m_EndColor , out endColorH , out endColorS , out endColorV );
    }

    /// <summary>
    /// H变色
    /// </summary>
    public static Color ChangeColorHSV( float t )
    {
        float H = Mathf.Lerp( startColorH , endColorH , t );
        // Mathf.Lerp clamps t to 0..1; saturation and value always come from the start color, so
        // only the end color's hue is used.
        return Color.HSVToRGB( H , startColorS , startColorV );
    }
}
