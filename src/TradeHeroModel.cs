/*
 * Shows a hero figure on a trade march and plays its attack animation when that march starts
 * attacking. DoInit looks up the hero's model name in the hero_avatar table by face id, loads the
 * "_S" variant under ModelPos and keeps its Animator. The attack handler, subscribed in Awake and
 * removed in OnDestroy, plays animations through that Animator.
 */
using UnityEngine;

public class TradeHeroModel : Hero_Trade
{
    private Animator _heroAnima = null;

    protected override void Awake()
    {
        base.Awake();
        EventSysteam.MarchStartAttack += MarchStartAttack;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventSysteam.MarchStartAttack -= MarchStartAttack;
    }
    protected override void DoInit(marchinfo minfo)
    {
        string avatar_modelName = string.Empty;
        avatar_modelName = ConfigMgr.Instance.getTable("hero_avatar")[minfo.Face_id.ToString()]["model"];

        if (avatar_modelName != string.Empty)
        {
            // A table model named X loads Hero/X_S under the trade resource path.
            avatar_modelName = string.Format("{0}{1}", avatar_modelName, "_S");
            Log.DTag(Log.DebugTag.ASSETS,"创建英雄出征模型,{0}", RESOURCES_PATH.TRADE_PATH + "Hero/" + avatar_modelName);
            GameObject go = GameObject.Instantiate(Resources.Load(RESOURCES_PATH.TRADE_PATH + "Hero/" + avatar_modelName)) as GameObject;
            if (go == null)
            {
                Log.ETag(Log.DebugTag.ASSETS,"模型克隆失败:{0}", RESOURCES_PATH.TRADE_PATH + "Hero/" + avatar_modelName);
                return;
            }
            go.transform.parent = ModelPos;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            go.transform.localRotation = new Quaternion();


            _heroAnima = go.GetComponent<Animator>();
        }
        else
        {
            Debug.LogError("No find HeroName");
        }
      

    }

    private void MarchStartAttack(marchinfo minfo)
    {
        // The event fires for every march, so only the march shown by this model is handled. Of
        // those, only hero_back plays the attack animation, and any other type is logged as an
        // error.
        if(minfo.marchID == CurrentMarchInfo.marchID)
        {
            if(CurrentMarchInfo.MType == march_Type.hero_back)
            {
                _heroAnima.Play("attack");
            }
            else
            {
                Debug.LogError("march_Type:" +CurrentMarchInfo.MType);
            }

        }


    }

}
