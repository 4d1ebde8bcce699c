// Replaces DOTween (DG.Tweening): the enums that the game names.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine,
        InOutSine,
        OutQuad,
        InBack,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        LocalAxisAdd
    }
}
