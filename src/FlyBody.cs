/*
 * Flies a spawned projectile along a three-point iTween path that starts at its current position
 * and is shaped by its forward and up axes, then removes it after two seconds.
 */
using UnityEngine;

public class FlyBody : MonoBehaviour
{
    public bool IsArrow = false;
    void Start()
    {
       

        //执行iTween动画
        Vector3[] vectors = new Vector3[3];
        vectors[0] = gameObject.transform.position;   
        // Arrows rise 3 and reach 14 forward. Other projectiles rise 6 and reach 16 forward, or 32
        // forward with a deeper drop while either guide flag is set.
        if (IsArrow == true)
        {
            vectors[1] = gameObject.transform.position + transform.forward * 8 + transform.up * 3;
            vectors[2] = gameObject.transform.position + transform.forward * 14 + transform.up * -25;
        }
        else if (GuideDramaAmendMgr.Is_GuideDAing == true || GuideDramaMgr.IsGuideDramaing == true)
        {
            vectors[1] = gameObject.transform.position + transform.forward * 16 + transform.up * 6;
            vectors[2] = gameObject.transform.position + transform.forward * 32 + transform.up * -35;
        }
        else
        {
            vectors[1] = gameObject.transform.position + transform.forward * 8 + transform.up * 6;
            vectors[2] = gameObject.transform.position + transform.forward * 16 + transform.up * -25;
        }
        


        iTween.MoveTo(gameObject, iTween.Hash("path", vectors, "looptype", iTween.LoopType.none, 
            "orienttopath", true, "movetopath", true, "time", 4.5f));



        // Invoke calls the Destroy method below by name after 2 seconds, which is before the
        // 4.5-second tween ends.
        Invoke("Destroy",2f);

        gameObject.transform.SetMaterialRenderQueue(4500);


    }

    void Destroy()
	{
        gameObject.SetActive(false);
        Object.Destroy(gameObject);
	}
}
