/*
 * Beautify option enums: strength presets spaced by ten with Custom at 999, quality levels, and
 * tone mapping operators.
 */
using UnityEngine;

namespace BeautifyEffect
{
    public enum BEAUTIFY_PRESET
    {
        Soft = 10,
        Medium = 20,
        Strong = 30,
        Exaggerated = 40,
        Custom = 999
    }

    public enum BEAUTIFY_QUALITY
    {
        BestQuality,
        BestPerformance,
        Basic
    }

    public enum BEAUTIFY_TMO
    {
        Linear,
        ACES = 10
    }
}
