// Stands in for DOTween's Ease: the ease curves the project picks (OutQuad is the default).
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutQuad,
		OutCubic,
		OutQuint
	}
}
