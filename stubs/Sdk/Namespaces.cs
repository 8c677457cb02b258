// Stand-ins for namespaces that the game's files import and use nothing from: DOTween
// (DG.Tweening) and BrilaTix. Each holds one marker type so that the imports compile.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }
}

namespace BrilaTix
{
    public static class BrilaTixMarker
    {
    }
}
