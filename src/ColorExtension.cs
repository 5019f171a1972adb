/*
 * Formats a color as four 0-255 integers. Each channel is truncated, so 0.5 becomes 127.
 */
using UnityEngine;

public static class ColorExtension
{
    // "r,g,b,a" on a 0-255 scale.
    public static string GetColor255(this Color color)
    {
        return (int)(color.r * 255) + "," + (int)(color.g * 255) + "," + (int)(color.b * 255) + "," + (int)(color.a * 255);
    }
}
