// Stand-in for DOTween's Material.DOFade: no tween runs; the material takes the end alpha at once,
// which records that the fade was asked for.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this Material target, float endValue, float duration)
        {
            target.color = new Color(target.color.r, target.color.g, target.color.b, endValue);
        }
    }
}
