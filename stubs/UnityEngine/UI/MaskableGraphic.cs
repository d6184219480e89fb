// Stand-in for Unity's UI MaskableGraphic: a Graphic that a Mask can clip (nothing is drawn, so nothing more here).
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic
	{
	}
}
