// Stand-in for DOTween (not the real tweening library): only its namespace, which src imports and
// does not use.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
