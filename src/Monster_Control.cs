/*
 * Drives a monster's Animator through the integer m_state (0 wait, 1 attack, 2 dead) from string
 * commands. Init_star must run first, because it caches the Animator, the id and the resting yaw.
 * An attack turns the monster toward its target and goes back to waiting after 8 seconds. Death
 * destroys the object after 2 seconds and refreshes the land tile at the rounded source
 * coordinates. The effect helpers fill GameObject lists from a boss table on first use and toggle
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Monster_Control : MonoBehaviour
{
	Animator m_animator;
	int x, y;
	float m_angle, m_pre_angle;
	uint m_id;

	public void Init_star(uint _id, float _angle)
	{
		m_id = _id;
		m_pre_angle = _angle;
		m_animator = GetComponent<Animator>();
	}

	//状态包含：waite，attack，dead
	public void Update_Monster_State(string state, Vector2 src, Vector2 target)
	{
		// Rounded here so that Destory_Go can find the land tile later.
		x = Mathf.RoundToInt(src.x);
		y = Mathf.RoundToInt(src.y);

		var dir = target - src;

		if (m_animator != null)
		{
			switch (state)
			{
				case "Wait":
					m_animator.SetInteger("m_state", 0);
					break;
				case "Attack":
					m_animator.SetInteger("m_state", 1);
					// The monster faces the target along the horizontal x/z plane.
					transform.localRotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.y));
					// Cancelling before invoking restarts the 8-second timer on repeated attacks
					// instead of stacking returns to waiting.
					CancelInvoke("set_Wait");
					Invoke("set_Wait", 8f);
					break;
				case "Dead":
					m_animator.SetInteger("m_state", 2);
					Invoke("Destory_Go", 2f);
					break;
				default:
					Log.ETag("kingdom", "未知的怪物状态:{0}", state);
					break;
			}
		}
		else
		{
			Log.ETag("kingdom", "怪物身上没有绑定动画控制器");
		}
	}

    void Destory_Go()
    {
        Vctor2 land_pos = new Vctor2(x, y);
        if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(land_pos))
        {
            KindomSceneMgr.Instance.m_Kland_Dic[land_pos].Reflesh_Res();
        }
		Destroy(gameObject);
    }

	void set_Wait()
	{
		// Restores the yaw given to Init_star.
		transform.localRotation = Quaternion.Euler(0f, m_pre_angle, 0f);
		m_animator.SetInteger("m_state", 0);
	}

    #region 特效播放

    List<GameObject> m_Attack_E = new List<GameObject>();
    void Play_Attack_Effect()
    {
        Set_List_state("attack", m_Attack_E, true);
    }
    void Stop_Attack_Effect()
    {
        Set_List_state("attack", m_Attack_E, false);
    }

    List<GameObject> m_Wait_E = new List<GameObject>();
    void Play_Die_Effect()
    {
        Set_List_state("wait", m_Wait_E, false);
    }

    /// <summary>
    /// 统一接口
    /// </summary>
    void Set_List_state(string _key, List<GameObject> _list, bool _state)
    {
        // The list is filled on first use. If the lookup finds nothing, it stays empty and the
        // lookup runs again on the next call.
        if (_list.Count == 0)
        {
            Get_Effect_ByState(_key, _list);
        }
        for (int i = 0; i < _list.Count; i++)
        {
            _list[i].SetActive(_state);
        }
    }


    void Get_Effect_ByState(string _key, List<GameObject> _list)
    {
        // A value of "NA" means no effects; otherwise it holds child names separated by '|'. With
        // no '|', only temp[0] is set, and the following null entry ends the loop. Any empty entry
        // stops adding.
        string _value = FGetTableValue.Get_Boss_Content(m_id, _key);
        string[] temp = new string[4];
        if (_value == "NA")
        {
            return;
        }
        if (_value.Contains("|"))
        {
            temp = _value.Split('|');
        }
        else
        {
            temp[0] = _value;
        }
        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i] == null || temp[i] == string.Empty)
            {
                return;
            }
            _list.Add(transform.FindChild(temp[i]).gameObject);
        }
    }
    #endregion

}
