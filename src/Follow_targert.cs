/*
 * Keeps this object at the target's position every frame and mirrors whether the target's
 * "modlePos" child is active onto all of its own children. It destroys itself once the target is
 * gone.
 */
using UnityEngine;

public class Follow_Targert : MonoBehaviour {

    public Transform target;

    public GameObject m_modlePos;

    private bool _state = true;
    void Update()
    {
        if (target == null)
        {
            Destroy(this.gameObject);
            return;
        }


        if (target != null && m_modlePos == null)
        {
           m_modlePos = target.FindChild ("modlePos").gameObject;
        }
        // _state remembers the last visibility applied, so the children are toggled only when
        // modlePos changes, not every frame.
        if (!m_modlePos.activeSelf && _state)
        {
            for(int i=0;i<this.gameObject.transform.childCount;i++)
            {
                this.gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            _state = false;
        }
        else if (m_modlePos.activeSelf && !_state)
        {
            for (int i = 0; i < this.gameObject.transform.childCount; i++)
            {
                this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
            }
            _state = true;
        }
        this.gameObject.transform.position = target.position;
    }

}
