/// <summary>
/// 描述：首次攻打引导镜头转移
/// </summary>
/// 
using UnityEngine;


public class GuideDACamove : MonoBehaviour {

    const float maxValue = 20f;
    const float x_max=10f;
    const float z_max = 25f;
    float Save_axis_Y;
    float Save_axis_X;
    float move_axis_X;
    float Save_axis_Z;
    float move_axis_Z;
    bool isMove = false;
    float x_value = 0f;
    float z_value = 0f;
    float speed = 0.6f;
    float sprrd_2 = 10f;
    /// <summary>
    /// Does not start the sweep right away: Inve runs 2.5 s later, so every later step in this
    /// timeline is offset by that delay.
    /// </summary>
    public void Inst()
    {
        Invoke("Inve",2.5f);
    }
    void Inve()
    {
        // Captures the start position that Update circles around, and seeds the two angles with
        // the same x and z values, so the sweep's starting phase depends on where the camera
        // stands.
        Save_axis_Y = this.gameObject.transform.localPosition.y;
        Save_axis_X = this.gameObject.transform.localPosition.x;
        move_axis_X = this.gameObject.transform.localPosition.x;
        Save_axis_Z = this.gameObject.transform.localPosition.z;
        move_axis_Z = this.gameObject.transform.localPosition.z;
        // Drag is turned off so user input cannot fight the scripted motion until CloseMove turns
        // it back on.
        this.gameObject.GetComponent<CameraDrag>().enabled = false;
        isMove = true;
        // Timeline measured from here: guide root shown at 5 s, sweep stopped at 6 s, mask closed
        // at 8 s.
        Invoke("openCloud", 5f);
        Invoke("CloseMove", 6f);
        Invoke("closeCloud", 8f);
    }
    void Update()
    {
        if (isMove)
        {
            // Both radii grow at 10 per second; x stops at 10 after 1 s, z stops at 25 after 2.5
            // s.
            x_value += Time.deltaTime * sprrd_2;
            z_value += Time.deltaTime * sprrd_2;
            

            if (x_value>= x_max)
            {
                x_value = x_max;
            }
           if (z_value >=z_max)
            {
                z_value = z_max; 
            }
           
           
            // Both angles advance 0.6 rad per second, so the camera traces an ellipse of radii
            // x_value and z_value around the saved point, at a fixed height.
            move_axis_X += Time.deltaTime * speed ;
            move_axis_Z += Time.deltaTime * speed;
           this.gameObject.transform.localPosition = new Vector3(Save_axis_X + x_value * Mathf.Sin(move_axis_X),Save_axis_Y,Save_axis_Z + z_value * Mathf.Cos(move_axis_Z));
        }
    }
    void openCloud()
    {
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
    }
    void CloseMove()
    {
        isMove = false;
        this.gameObject.GetComponent<CameraDrag>().enabled = true;
        // Raising RemoveALL makes GuideDramaAmendMgr destroy the guide armies and change scene.
        EventSysteam.RaiseRemoveALL();
    }
    void closeCloud()
    {
        GuideDramaAmendMgr.Instance.CloseMask();
    }

}
