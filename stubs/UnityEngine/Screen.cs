// Stand-in for UnityEngine.Screen (Unity engine): a fixed device screen, 1080x1920 portrait unless the setting
// GAME_SCREEN_SIZE (e.g. "1920x1080") says otherwise; the orientation follows from the size.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        static int Size(int part, int fallback)
        {
            string[] v = (Environment.GetEnvironmentVariable("GAME_SCREEN_SIZE") ?? "").Split('x', 'X');
            int n;
            return v.Length == 2 && int.TryParse(v[part], out n) && n > 0 ? n : fallback;
        }

        public static int width { get { return Size(0, 1080); } }
        public static int height { get { return Size(1, 1920); } }
        public static ScreenOrientation orientation { get { return width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
}
