using UnityEngine;

/// <summary>
/// Sits on a story army's move root (the left, right or bottom lane, direction 1, 2 or 3). While
/// IsMove is set the root walks from its start tile toward the story target, then stops.
/// </summary>
public class DramaArmyMove : MonoBehaviour
{
    public int direction;
    public bool IsMove;
    public float Speed = 3f;

    void Update()
    {
        if (!IsMove)
        {
            return;
        }
        // The lane root sits on the start tile, so the target in its space is the target tile
        // minus the root's position, kept at the root's height.
        Vector3 target = GuideDramaMgr.Instance.ATarget - transform.parent.localPosition;
        target.y = 0;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, Speed * Time.deltaTime);
        if (transform.localPosition == target)
        {
            IsMove = false;
        }
    }
}
