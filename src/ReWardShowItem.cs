/*
 * Animates a reward item through a timed sequence and then destroys it. Init optionally starts a
 * pop-in from zero to full scale, then schedules a shrink-and-move phase and later destruction
 * through Invoke. Update drives both tweens from the shared start time ts and the durations of the
 * current phase.
 */
using UnityEngine;

public class ReWardShowItem : MonoBehaviour {

    private Vector3 cur_Scale = Vector3.one;
    private Vector3 pos_from = Vector3.zero;
    private bool Tween_scale = false;
    private bool Tween_pos = false;

    private Vector3 min_scale;
    private Vector3 max_scale;
    private Vector3 pos_to;
    private Vector3 cur_pos;
    private float m_duration_S;
    private float m_duration_P;
    private float ts;

    /// <summary>
    /// Chooses whether the movement tween writes localPosition or world position.
    /// </summary>
    private bool isLocal = true;

    public void Init(bool large = true)
    {
        if (large)
        {
            transform.localScale = Vector3.zero;
        }
        Larger_item_Effect(large);
        // The default path moves from the origin to 700 units down.
        pos_from = new Vector3(0, 0, 0);
        pos_to = new Vector3(0, -700, 0);
    }

    public void Init(Vector3 posFrom, Vector3 posTo, bool large = true, bool islocal = true)
    {
        if(large)
        {
            transform.localScale = Vector3.zero;
        }
        isLocal = islocal;
        Larger_item_Effect(large);
        pos_from = posFrom;
        pos_to = posTo;
    }

    /// <summary>
    /// With large, the item grows for 0.4 s, then starts shrinking and moving at 1.4 s, and is
    /// destroyed at 1.8 s. Without it, the shrink starts at 0.1 s and destruction at 0.6 s. Invoke
    /// finds these methods by their string names, so the methods must keep those names.
    /// </summary>
    private void Larger_item_Effect(bool large = true)
    {
        if (large)
        {
            min_scale = Vector3.zero;
            max_scale = new Vector3(1f, 1f, 1f);
            m_duration_S = 0.4f;
            ts = Time.time;
            Tween_scale = true;
            Invoke("Smaller_item_Effect", 1.4f);
            Invoke("Init_Reward_item", 1.8f);
        }
        else
        {
            Invoke("Smaller_item_Effect", 0.1f);
            Invoke("Init_Reward_item", 0.6f);
        }
        
    }

    private void Smaller_item_Effect()
    {
        // Scale goes from 1 down to 0.6 over 0.3 s while position moves over 0.4 s, both timed
        // from the same ts.
        min_scale = Vector3.one;
        max_scale = new Vector3(0.6f, 0.6f, 1f);
        m_duration_S = 0.3f;
        m_duration_P = 0.4f;
        ts = Time.time;
        Tween_pos = true;
        Tween_scale = true;
    }

    private void Init_Reward_item()
    {     
        Tween_pos = false;
        Tween_scale = false;

        // Destroying the object ends any tween still running.
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (Tween_scale)
        {
            // Only x and y are interpolated, so z keeps its starting value: 1 for scale and 0 for
            // position. For example, 0.2 s into the shrink, scale is Lerp(1, 0.6, 0.667), about
            // 0.73.
            if (Time.time - ts <= m_duration_S)
            {
                cur_Scale.x = Mathf.Lerp(min_scale.x, max_scale.x, (Time.time - ts) / m_duration_S);
                cur_Scale.y = Mathf.Lerp(min_scale.y, max_scale.y, (Time.time - ts) / m_duration_S);
                this.transform.localScale = cur_Scale;
            }
            else
            {
                Tween_scale = false;
            }

        }

        if (Tween_pos)
        {
            if (Time.time - ts <= m_duration_P)
            {
                cur_pos.x = Mathf.Lerp(pos_from.x, pos_to.x, (Time.time - ts) / m_duration_P);
                cur_pos.y = Mathf.Lerp(pos_from.y, pos_to.y, (Time.time - ts) / m_duration_P);
                if(isLocal)
                    this.transform.localPosition = cur_pos;
                else
                    this.transform.position = cur_pos;
            }
            else
            {
                Tween_pos = false;
            }
        }
    }

}
