// Stand-in for HOTween's TweenDelegate.
namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
