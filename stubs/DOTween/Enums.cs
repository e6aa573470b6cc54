// Stand-in for DOTween (DG.Tweening): the enums and the callback type that the game names.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, InSine, OutSine, InOutSine, OutQuad, InCubic, OutCubic, InQuart, OutQuart, InOutQuint, OutExpo,
        InCirc, OutCirc, InElastic, OutElastic, InBack, OutBack, InOutBack, OutBounce
    }

    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, TopDown2D }

    [Flags]
    public enum AxisConstraint { X = 2, Y = 4 }

    public delegate void TweenCallback();
}
