/*
 * Keeps a reusable pool of guide circle objects cloned from the Circle prefab. It can show one
 * circle per index and hide all of them for later reuse.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuideHandler : UiDisposable
{

    public GameObject Handle;
    public GameObject Circle;

    private List<GameObject> _listCircle;



    /// <summary>
    /// Reuses the pooled circle at index num when one exists. Otherwise it clones a new one and
    /// appends it, so the clone lands at index Count and matches num only when callers fill indices
    /// in order.
    /// </summary>
    public void ShowCircle(Vector3 vec, int num, Transform parent)
    {
        if (_listCircle == null)
        {
            _listCircle = new List<GameObject>();
        }
        if (_listCircle.Count > num)
        {
            _listCircle[num].transform.localPosition = new Vector3(vec.x, vec.y, 0);
            _listCircle[num].SetActive(true);

        }
        else
        {
            var go = GameObject.Instantiate(Circle) as GameObject;
            if (!go)
            {
                // When the clone fails, nothing is added to the pool.
                Log.ETag("assets", "函数名:Show_Circle,引导的手指克隆失败");
                return;
            }
            UIUsefulTool.SetGridChild(go, parent, 1f, new Vector3(vec.x, vec.y, 0), true);
            _listCircle.Add(go);
        }
        
    }



    /// <summary>
    /// Deactivates every pooled circle without destroying it, so later ShowCircle calls can reuse
    /// them.
    /// </summary>
    public void HideCircle()
    {
        if (_listCircle != null)
        {
            for (int i = 0; i < _listCircle.Count; i++)
            {
                _listCircle[i].SetActive(false);
            }
        }
    }
}
