// Stand-in for the DOTween tweening library: CaptureMode_Script and MainCanvas_Script import its
// namespace and call nothing in it.
namespace DG.Tweening
{
}
