/*
 * Drives one unit model of a march: when EventSysteam.MarchStartAttack reports this object's
 * marchID, the model is shown and Update walks it to MyFightPos at 3 units per second while facing
 * it. Within 0.3 units it stops, restores the local rotation saved in Start, turns by an offset
 * chosen from PosIndex and plays the attack clip at the speed given to SetAttackSpeed. launchFunc
 * and ArrowShoot spawn stone or arrow effect prefabs under this object at EffectParent's local
 * position.
 */
using System;
using UnityEngine;

public class AloneModel : MonoBehaviour
{
    public TriggerBox m_TriggerBox;//碰撞器组件

    public uint marchID = 0;
    public Transform MyFightPos;
    
    bool IsFight = false;
    Animator anima;
    public GameObject my_model;
    public Transform EffectParent;

    public int PosIndex = -1;
    Quaternion Rotate = new Quaternion();
    private float _speed = 1.0f;
    public string Stone_EffectName = "FX_Stone";
    public string Arrow_EffectName = "FX_Arrow";

    public void SetAttackSpeed(float speed)
    {
        _speed = speed;
    }
    void Awake()
    {
        EventSysteam.MarchStartAttack += MarchStartAttack;
        // my_model must already be assigned when Awake runs, because the Animator is read from it
        // here.
        anima = my_model.GetComponent<Animator>();
    }
    void OnDestroy()
    {
        EventSysteam.MarchStartAttack -= MarchStartAttack;
    }
    void MarchStartAttack(marchinfo minfo)
    {
        if (minfo.marchID == marchID)
        {
            IsFight = true;
            my_model.SetActive(true);
        }
    }
    void Start()
    {
        // Saved once so the arrival code can undo the turns that LookAt makes every frame while
        // the unit moves.
        Rotate = transform.localRotation;
    }
    void Update()
    {
        //战斗状态
        if (IsFight == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, MyFightPos.position,
                Time.deltaTime * 3);

            transform.LookAt(MyFightPos.position);

            float a = Vector3.Distance(MyFightPos.position, transform.position);

            if (a < 0.3)
            {
                IsFight = false;

                transform.localRotation = Rotate;
                SetAttackPosRotate(PosIndex,transform);

                anima.Play("attack");

                //调整攻击速 度
                anima.speed = _speed;
            }
        }

    }
    void SetAttackPosRotate(int Index,Transform self)
    {
        // Index 0 and 1 keep the restored rotation; higher even indices turn 15 degrees about Y
        // and higher odd ones turn -15, e.g. index 2 gives +15 and index 3 gives -15.
        if (Index > 1)
        {
            if (Index % 2 == 0)
            {
                int c = 0;
                self.Rotate(new Vector3(0, c += 15, 0));
            }
            else
            {
                int c = 0;
                self.Rotate(new Vector3(0, c -= 15, 0));
            }
        }
    }
    void launchFunc()//发射投石
    {
        var effectobj = GameObject.Instantiate(
            Resources.Load(MarchMgr.Instance.EffectPath + Stone_EffectName)) as GameObject;

        {
            effectobj.transform.parent = gameObject.transform;
            effectobj.transform.localPosition = EffectParent.localPosition;
            effectobj.transform.localScale = Vector3.one;
            effectobj.transform.localRotation = new Quaternion();
        }
    }

    void ArrowShoot()//发射箭
    {
        var effectobj = GameObject.Instantiate(
            Resources.Load(MarchMgr.Instance.EffectPath + Arrow_EffectName)) as GameObject;

        {
            effectobj.transform.parent = gameObject.transform;
            effectobj.transform.localPosition = EffectParent.localPosition;
            effectobj.transform.localScale = Vector3.one;
            effectobj.transform.localRotation = new Quaternion();
        }
    }

}
