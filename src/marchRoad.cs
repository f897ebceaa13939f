/*
 * Draws a march road between a start and a target point and steps a troop along it. SetRoadPath
 * places both ends, then rotates the road by Anger and sizes it to their distance. It also sets
 * Speed as road width per second. StartMove runs a coroutine that each second tweens the troop one
 * Speed step toward the target, and stops once the troop stands on the target. BackWards turns the
 * road around from the troop's current position toward the old start.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class marchRoad : MonoBehaviour {


    public GameObject start;
    public GameObject target;

    public GameObject road; 
    public GameObject troop;
    public int marchID;
    public float Speed;
    /// <summary>
    /// Anger is a z rotation in degrees, applied to the road and produced by CalculateAngle.
    /// </summary>
    private float Anger;
    private bool Ismoving;
    private int Seconds;
    private int PassSed;

    /// <summary>
    /// Recomputes Anger and the road width from the current ends without moving the road or the
    /// troop.
    /// </summary>
    void PathView()
    {
        start.transform.LookAt(target.transform, Vector3.right);
        this.Anger = CalculateAngle(start.transform, target.transform);
        road.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, this.Anger));
        road.GetComponent<UIWidget>().width = (int)Vector3.Distance(start.transform.localPosition, target.transform.localPosition);
    }
    public void SetRoadPath(Vector3 fromPos, Vector3 toPos, int seconds,int marchID)
    {
        this.marchID = marchID;
        start.transform.localPosition = fromPos;
        target.transform.localPosition = toPos;
        this.Seconds = seconds;
        Anger = CalculateAngle(start.transform, target.transform);
        road.transform.localPosition = start.transform.localPosition;
        road.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, this.Anger));
        road.GetComponent<UIWidget>().width = (int)Vector3.Distance(start.transform.localPosition, target.transform.localPosition);
        // Speed is in local units per second because the coroutine ticks once a second. For
        // example, width 300 over 60 seconds gives 5 per tick.
        Speed = (float)road.GetComponent<UIWidget>().width / Seconds;
        troop.transform.localPosition = start.transform.localPosition;
    }
    public void StartMove()
    {
        Ismoving = true;
        PassSed = 0;
        StartCoroutine(TroopMove());
    }
    /// <summary>
    /// BackWards does not restart movement. A coroutine that is still running just heads for the
    /// new target, while after Arrive, StartMove has to be called again.
    /// </summary>
    public  void BackWards()
    {
        this.target.transform.localPosition = this.start.transform.localPosition;
        // The troop's position becomes the new start, so the reversed road begins where the troop
        // currently stands.
        this.start.transform.localPosition = troop.transform.localPosition;
        Anger = CalculateAngle(start.transform, target.transform);
        this.road.transform.localPosition = this.start.transform.localPosition;
        this.road.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, this.Anger));
        this.road.GetComponent<UIWidget>().width = (int)Vector3.Distance(start.transform.localPosition, target.transform.localPosition);
        this.troop.transform.localPosition = this.start.transform.localPosition;
    }
    IEnumerator TroopMove()
    {

        while (Ismoving)
        {
			PassSed++;
            // Each tick starts a one-second linear tween toward a point at most Speed away.
            // MoveTowards stops the point at the target and never passes it.
            DG.Tweening.DOTween.To(
                () => troop.transform.localPosition,
                x => {troop.transform.localPosition = x;},
                    Vector3.MoveTowards(this.troop.transform.localPosition, target.transform.localPosition,
                    Speed), 1f).SetEase(Ease.Linear);
            // This check reads the position before this tick's tween has moved the troop. Arrival
            // is therefore seen on the first tick after the final step has landed.
            if (troop.transform.localPosition == target.transform.localPosition)
            {
                this.Arrive();
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// For example, with an x Euler angle of 30, a target on the right gives -30 and any other
    /// target gives -150.
    /// </summary>
    private float CalculateAngle(Transform start, Transform target)
    {
        float anger = 0;
        // LookAt also rotates start itself, so its transform changes on every call.
        start.transform.LookAt(target.transform, Vector3.right);
        Vector3 Pos = start.transform.localPosition;
        if (Pos.x < target.transform.localPosition.x)
        {
            Quaternion qu = start.transform.localRotation;
            Vector3 vec3 = qu.eulerAngles;
            anger = -vec3.x;
        }
        else
        {
            anger = -(180 - start.transform.localRotation.eulerAngles.x);
        }
        return anger;
    }
    /// <summary>
    /// Arrive clears Ismoving, which ends the coroutine's loop after the current one-second wait.
    /// </summary>
    private void Arrive()
    {
        Ismoving = false;
    }
}
