// Stand-in for DOTween (namespace DG.Tweening): the scripts only import the namespace, which C# accepts only
// when it holds a type.
namespace DG.Tweening
{
    internal static class DOTweenPlaceholder { }
}
