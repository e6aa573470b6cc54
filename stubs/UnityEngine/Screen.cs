// Stand-in for UnityEngine.Screen (Unity engine): a fixed device screen, 1080x1920 portrait.
namespace UnityEngine
{
    /// <summary>
    /// These sizes never change here, whereas Unity reports the real window or display.
    /// </summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static ScreenOrientation orientation { get { return ScreenOrientation.Portrait; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
}
