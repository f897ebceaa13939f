/*
 * Indexes the child tree objects by the coordinates in their names and lets callers show or hide
 * single trees by tile position. Start fills m_list_Tree, Reset shows every indexed tree, and
 * Set_Tree_State toggles one. A position with no indexed tree is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class combineTree : MonoBehaviour {
    public Dictionary<Vctor2, GameObject> m_list_Tree = new Dictionary<Vctor2, GameObject>();
    //树的模型，长款各32个单位
    public Dictionary<Vctor2, GameObject> m_Tree_Combine = new Dictionary<Vctor2, GameObject>();

    private Vector3 m_Prim_Position;
    private bool m_istrue = true;  //设置树的激活状态
    private int parent_x;//父物体长宽
    private int parent_y;


    

	// Use this for initialization
	void Start () {
        int x_O = 0;
        int y_O = 0;
        int break_point = 0;
        break_point = transform.parent.name.LastIndexOf("_");
        foreach (Transform tf in transform)
        {
			// A child named "12_5" is split at its last '_' into (12, 5); a name that can't be
			// split and parsed this way makes Substring or int.Parse throw.
			break_point = tf.name.LastIndexOf ("_");
            x_O = int.Parse(tf.name.Substring(0,break_point));
            y_O = int.Parse(tf.name.Substring(break_point+1));
            var vec = new Vctor2(x_O, y_O);
			// A second child with the same coordinates is logged and left out, so the first one
			// found keeps the slot.
			if (m_list_Tree.ContainsKey(vec))
			{
				Log.E("有重复的{0}_{1}", vec.x, vec.y);
				continue;
			}
            m_list_Tree.Add(vec, tf.gameObject);
        }
	}
    //玩家可移动重新设置树是否激活
    public void Reset()
    {
        int break_point = 0;
        break_point = this.transform.parent.name.LastIndexOf("_");
        foreach (var _m in m_list_Tree)
        {
            _m.Value.SetActive(true);
        }
    }
   //设置树的激活状态
    public void Set_Tree_State(Vctor2 vec,bool isActive)
    {
        // Reduces the position to a cell within a 32 by 32 block, e.g. (45, 70) becomes (13, 6).
        var target_vec = new Vctor2(vec.x%32,vec.y%32);
        if (isActive)
        {
            if (m_list_Tree.ContainsKey(target_vec))
            {
                m_list_Tree[target_vec].SetActive(true);
            }
        }
        else
        {
            if (m_list_Tree.ContainsKey(target_vec))
            {
                m_list_Tree[target_vec].SetActive(false);
            }
        }
    }
}
