/*
 * Moves an object to a target on a curved path: each frame it faces the target, turns off that
 * line by a yaw that shrinks from 42° to 0 with the remaining distance and by a fixed -10° pitch,
 * then steps forward without overshooting.
 */
using UnityEngine;
using System.Collections;

public class Para_curve_Move : MonoBehaviour
{
    public Vector3 target_vec;

    float distanceToTarget;
    public float speed = 10.0f;
    bool move = true;

    public void Init(Vector3 From_vec, Vector3 tar_vec)
    {
        transform.position = From_vec;
        gameObject.SetActive(true);
        target_vec = tar_vec;
        distanceToTarget = Vector3.Distance(transform.position, target_vec);
        // Example: a distance of 2 units gives a speed of about 6.28 per second.
        speed = distanceToTarget * Mathf.PI;
        move = true;
        StartCoroutine(Shoot());
    }

	IEnumerator Shoot(){
		while (move) {
			transform.LookAt(target_vec);
			var angle = Mathf.Min(1, Vector3.Distance (transform.position, target_vec) / distanceToTarget) * 45;
			transform.rotation = transform.rotation * Quaternion.Euler (-10, -Mathf.Clamp (-angle, -42, 42), 0);
			var currentDist = Vector3.Distance (transform.position, target_vec);
			if (currentDist < 0.1f) {
				move = false;
			}
			transform.Translate (Vector3.forward * Mathf.Min (speed * Time.deltaTime, currentDist));
			yield return null;
		}
	}
}
