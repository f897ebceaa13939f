/*
 * Same curved flight toward a target as Para_curve_Move, except LookAt uses world right as its up
 * hint, so the local axes of the yaw and pitch offsets, and with them the plane of the bend, are
 * turned.
 */
using System.Collections;
using UnityEngine;

public class Para_curve_Move0 : MonoBehaviour
{
    public Vector3 target_vec;

    float distanceToTarget;
    public float speed = 10.0f;
    bool move = true;

    public void Init(Vector3 From_vec, Vector3 tar_vec)
    {
        move = true;
        transform.position = From_vec;
        gameObject.SetActive(true);
        target_vec = tar_vec;
        distanceToTarget = Vector3.Distance(transform.position, target_vec);
        speed = distanceToTarget * Mathf.PI;
        StartCoroutine(Shoot());
    }

    IEnumerator Shoot()
    {
        while (this.move)
        {
            this.transform.LookAt(this.target_vec, Vector3.right);
            // Ratio of remaining to starting distance, capped at 1: halfway the angle is 22.5°,
            // and Clamp followed by negation keeps the yaw between 0 and 42°.
            var angle = Mathf.Min(1, Vector3.Distance(this.transform.position, this.target_vec) / distanceToTarget) * 45;
            this.transform.rotation = this.transform.rotation * Quaternion.Euler(-10, -Mathf.Clamp(-angle, -42, 42), 0);
            var currentDist = Vector3.Distance(this.transform.position, this.target_vec);
            if (currentDist < 0.1f)
            {
                this.move = false;
            }
            this.transform.Translate(Vector3.forward * Mathf.Min(this.speed * Time.deltaTime, currentDist));
            yield return null;
        }
    }
}
