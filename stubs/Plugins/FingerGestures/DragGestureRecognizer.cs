// Stands in for FingerGestures' DragGestureRecognizer: while disabled, FingerGestures raises no drag events.
public class DragGestureRecognizer : GestureRecognizer
{
	protected override int GetRequiredFingerCount()
	{
		return 1;
	}
}
