// Stand-in for DOTween (DG.Tweening): src/ only imports the namespace, no tween is started.
namespace DG.Tweening
{
}
