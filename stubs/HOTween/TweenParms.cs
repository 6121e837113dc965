// Stand-in for HOTween's TweenParms: the property to tween, its end value and the easing.
namespace Holoville.HOTween
{
    public sealed class TweenParms
    {
        internal string property;
        internal object value;
        internal EaseType ease = EaseType.Linear;

        public TweenParms Prop(string propertyName, object endValue)
        {
            property = propertyName;
            value = endValue;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }
    }
}
