// Stand-in for NGUI's UIDrawCall: a panel's render batch, reduced to its render queue.
public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public int renderQueue;
}
