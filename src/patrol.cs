/*
 * Moves this object back and forth between a_Pos and b_Pos at 3 units per second, always facing
 * the point it heads for.
 */
using UnityEngine;

public class patrol : MonoBehaviour {
    public Transform a_Pos;

    public Transform b_Pos;

    private Transform endPos;

    private bool changePos = false;

    private float speed = 3;

    private float modleScale = 1;

    private void Awake()
    {
        // modleScale is 1, so the scale is set to one on every axis.
        this.gameObject.transform.localScale = new Vector3(modleScale, modleScale, modleScale);
    }

    private void Update()
    {
        if(!changePos)
        {

            endPos = b_Pos;
            this.transform.position = Vector3.MoveTowards(this.transform.position, endPos.position, Time.deltaTime * speed);

            this.transform.LookAt(endPos.position);

            float _time = Vector3.Distance(endPos.position, this.transform.position);

            // Within 0.3 units of the end point the direction flips; MoveTowards never overshoots,
            // so this check is reached.
            if(_time < 0.3)
            {
                changePos = true;
            }

        }
        else
        {

            endPos = a_Pos;

            this.transform.position = Vector3.MoveTowards(this.transform.position, endPos.position, Time.deltaTime * speed);

            this.transform.LookAt(endPos.position);

            float _time = Vector3.Distance(endPos.position, this.transform.position);

            if (_time < 0.3)
            {
                changePos = false;
            }

        }

    }
}
