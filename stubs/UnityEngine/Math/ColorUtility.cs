// Stand-in for UnityEngine.ColorUtility (Unity engine): HTML colour strings to and from Color.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// This stub only parses colours. Unity's ColorUtility also has ToHtmlStringRGB and
    /// ToHtmlStringRGBA to turn a colour back into a string, and this stub has neither.
    /// </summary>
    public static class ColorUtility
    {
        private static readonly Dictionary<string, Color32> Named = new Dictionary<string, Color32>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", new Color32(255, 0, 0, 255) },
            { "cyan", new Color32(0, 255, 255, 255) },
            { "blue", new Color32(0, 0, 255, 255) },
            { "darkblue", new Color32(0, 0, 160, 255) },
            { "lightblue", new Color32(173, 216, 230, 255) },
            { "purple", new Color32(128, 0, 128, 255) },
            { "yellow", new Color32(255, 255, 0, 255) },
            { "lime", new Color32(0, 255, 0, 255) },
            { "fuchsia", new Color32(255, 0, 255, 255) },
            { "magenta", new Color32(255, 0, 255, 255) },
            { "white", new Color32(255, 255, 255, 255) },
            { "silver", new Color32(192, 192, 192, 255) },
            { "grey", new Color32(128, 128, 128, 255) },
            { "gray", new Color32(128, 128, 128, 255) },
            { "black", new Color32(0, 0, 0, 255) },
            { "orange", new Color32(255, 165, 0, 255) },
            { "brown", new Color32(165, 42, 42, 255) },
            { "maroon", new Color32(128, 0, 0, 255) },
            { "green", new Color32(0, 128, 0, 255) },
            { "olive", new Color32(128, 128, 0, 255) },
            { "navy", new Color32(0, 0, 128, 255) },
            { "teal", new Color32(0, 128, 128, 255) },
            { "aqua", new Color32(0, 255, 255, 255) },
        };

        // Accepts #RGB, #RGBA, #RRGGBB, #RRGGBBAA and the HTML colour names Unity knows.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color();
            if (string.IsNullOrEmpty(htmlString)) return false;
            Color32 c32;
            if (htmlString[0] != '#')
            {
                if (!Named.TryGetValue(htmlString, out c32)) return false;
                color = c32;
                return true;
            }
            string hex = htmlString.Substring(1);
            foreach (char ch in hex) if (!Uri.IsHexDigit(ch)) return false;
            byte[] v = new byte[] { 0, 0, 0, 255 };
            if (hex.Length == 3 || hex.Length == 4)
            {
                for (int i = 0; i < hex.Length; i++) v[i] = (byte)(HexValue(hex[i]) * 17);
            }
            else if (hex.Length == 6 || hex.Length == 8)
            {
                for (int i = 0; i < hex.Length / 2; i++)
                    v[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else return false;
            color = new Color32(v[0], v[1], v[2], v[3]);
            return true;
        }

        private static int HexValue(char ch) { return Convert.ToInt32(ch.ToString(), 16); }
    }
}
