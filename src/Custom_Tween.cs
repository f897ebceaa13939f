/*
 * Moves a GameObject's local position and rotation from their values at the moment Init_Pos_Rot is
 * called toward given targets over a set duration. Init_Pos_Rot records the start time, the
 * duration, and the start and end values, then raises the flags. On each frame while the duration
 * has not passed, Update has GetCurPos and GetCurQua write interpolated values into Pos_Cur and
 * Qua_Cur, then assigns them to the transform.
 */
using UnityEngine;

public class Custom_Tween : MonoBehaviour {

    private Vector3 Pos_Cur = new Vector3(0, 0, 0);
    private Quaternion Qua_Cur = Quaternion.Euler(0, 0, 0);
    private bool isTweening;
    private bool isTween_Position;
    private bool isTween_Alpha;
    private bool isTween_Rotation;

    private UIRect mRect;

    private Vector3 Pos_Star;
    private Vector3 Pos_End;

    private Quaternion Qua_Star;
    private Quaternion Qua_End;

    float m_RunTime;
    float m_TWeen_Time;
    public void Init_Pos_Rot(float _Ttime, Vector3 _pos, Quaternion _que)
    {
        m_RunTime = Time.time;
        m_TWeen_Time = _Ttime;

        Pos_Star = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        Pos_End = _pos;

        Qua_Star = Quaternion.Euler(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z);
        Qua_End = _que;
        Qua_Cur = Quaternion.Euler(0, 0, 0);

        isTween_Position = true;
        isTween_Rotation = true;
        isTweening = true;
    }
    void Update()
    {
        if (isTweening)
        {
            // Once the elapsed time exceeds the duration the tween stops without a final write, so
            // the transform keeps the last value set on an earlier frame.
            if (Time.time - m_RunTime > m_TWeen_Time)
            {
                isTweening = false;
                
            }
            else
            {
                if (isTween_Position)
                {
                    GetCurPos();
                    transform.localPosition = Pos_Cur;
                }

                if (isTween_Alpha)
                {
                    mRect.alpha = Mathf.Lerp(1, 0, (Time.time - m_RunTime) / m_TWeen_Time);
                }

                if (isTween_Rotation)
                {
                    GetCurQua();
                    transform.localRotation = Qua_Cur;
                }
            }
        }
    }

    /// <summary>
    /// Mathf.Lerp clamps the fraction to 0..1: with start time 10 and duration 2, x and y sit
    /// halfway at time 11. Pos_Cur.z is never written, so it stays at the zero it was created with.
    /// </summary>
    void GetCurPos()
    {
        Pos_Cur.x = Mathf.Lerp(Pos_Star.x, Pos_End.x, (Time.time - m_RunTime) / m_TWeen_Time);
        Pos_Cur.y = Mathf.Lerp(Pos_Star.y, Pos_End.y, (Time.time - m_RunTime) / m_TWeen_Time);
    }

    /// <summary>
    /// Only the x and y components are interpolated; z and w keep the identity values 0 and 1 set
    /// in Init_Pos_Rot.
    /// </summary>
    void GetCurQua()
    {
        Qua_Cur.x = Mathf.Lerp(Qua_Star.x, Qua_End.x, (Time.time - m_RunTime) / m_TWeen_Time);
        Qua_Cur.y = Mathf.Lerp(Qua_Star.y, Qua_End.y, (Time.time - m_RunTime) / m_TWeen_Time);

    }
}
