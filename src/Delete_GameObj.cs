/*
 * Destroys its GameObject after a delay. The three-argument Init also slides the local x and y
 * toward a target and fades the UIRect alpha from 1 to 0 over the tween time, and Update applies
 * both each frame from the start time Init stored.
 */
using UnityEngine;

public class Delete_GameObj : MonoBehaviour
{

    private bool isTween_Position;
    private bool isTween_Alpha;

    private UIRect mRect;

    private Vector3 Pos_Star;
    private Vector3 Pos_End;
    private Vector3 Pos_Cur;

    float m_RunTime;
    float m_TWeen_Time;

    public void Init(float _time)
    {
        // Invoke finds the method by its name string, so renaming Destorythis silently stops the
        // destruction.
        Invoke("Destorythis", _time);
    }
    public void Init(float _Dtime, float _Ttime, Vector3 _pos)
    {
        m_RunTime = Time.time;
        m_TWeen_Time = _Ttime;
        Pos_Star = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

        Pos_Cur = new Vector3(0, 0, 0);

        Pos_End = _pos;

        isTween_Position = true;
        isTween_Alpha = true;

        // The alpha fade in Update needs a UIRect on the same GameObject.
        mRect = transform.GetComponent<UIRect>();
        Invoke("Destorythis", _Dtime);
    }
    private void Destorythis()
    {
        Destroy(gameObject);
    }
    void Update()
    {

        // There is no end check here; since Mathf.Lerp clamps the fraction at 1, the object rests
        // at the target with alpha 0 once _Ttime passes, until it is destroyed.
        if (isTween_Position)
        {
            GetCurPos();
            transform.localPosition = Pos_Cur;
        }

        if (isTween_Alpha)
        {
            mRect.alpha = Mathf.Lerp(1, 0, (Time.time - m_RunTime) / m_TWeen_Time);
        }
    }

    public void GetCurPos()
    {
        Pos_Cur.x = Mathf.Lerp(Pos_Star.x, Pos_End.x, (Time.time - m_RunTime) / m_TWeen_Time);
        Pos_Cur.y = Mathf.Lerp(Pos_Star.y, Pos_End.y, (Time.time - m_RunTime) / m_TWeen_Time);

    }
}
