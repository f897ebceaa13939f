/*
 * Builds one row of a marching column from three prefabs and, during guided sequences, places an
 * effect at the attack target. Awake fills spawn lists a, b and c with instances of
 * aloneModelGroup entries 0, 1 and 2. Each instance is paired with the fight point at the same
 * index in the near, middle or far list. A march-start-attack event then creates at most one
 * effect per target position, stored in GuideDramaAmendMgr.Instance.FireEffGroup.
 */
using UnityEngine;
using System.Collections.Generic;


// 行军队列中一排(左中右的其中一个)的模型组
	
public class TemplargeModelGroup :MonoBehaviour
{  

	// 队列a b c的生成点
	public List<Transform> m_modlePos_a;
	public List<Transform> m_modlePos_b;
	public List<Transform> m_modlePos_c;
	// 出征的战斗点
	public List<Transform> near_attackPos;
	public List<Transform> middle_attackPos;
	public List<Transform> far_attackPos;
	
	//目标点
	public Vector3 AttackTarget;
	public marchinfo my_minfo;//必须由外部赋值
	
	public List<GameObject> aloneModelGroup = new List<GameObject>();

	// Use this for initialization
	void Awake () {
		EventSysteam.MarchStartAttack+=MarchStartAttackFunc;

		// 随机生成队列
		GameObject go1,go2,go3;

	
		// Integer arguments give a whole number from 4 to 9, so rows b and c share a speed from
		// 0.4 to 0.9; a roll of 7 gives 0.7. Row a is not given this speed.
		float curSpeedScale = Random.Range(4,10);
		float CurAttackSpeed = curSpeedScale/10;
		//队列1
		for(int i=0;i<m_modlePos_a.Count;i++)
		{
			go1 = (GameObject)GameObject.Instantiate(aloneModelGroup[0]);
			go1.transform.parent = m_modlePos_a[i].transform;
			go1.transform.localPosition = Vector3.zero;
			go1.transform.localRotation = new Quaternion();
			go1.transform.localScale = Vector3.one;
			// Each fight-point list must be at least as long as its spawn list, or indexing
			// throws.
			go1.GetComponent<AloneModel>().MyFightPos = near_attackPos[i];
			go1.GetComponent<AloneModel>().PosIndex = i;
		}

		// 队列2
		for(int i=0;i<m_modlePos_b.Count;i++)
		{
			go2 = (GameObject)GameObject.Instantiate(aloneModelGroup[1]);
			go2.transform.parent = m_modlePos_b[i].transform;
			go2.transform.localPosition = Vector3.zero;
			go2.transform.localRotation = new Quaternion();
			go2.transform.localScale = Vector3.one;
			AloneModel alone =go2.GetComponent<AloneModel>();
			alone.MyFightPos = middle_attackPos[i];
			alone.PosIndex = i;
			alone.SetAttackSpeed(CurAttackSpeed);
		}

		// 队列3
		for(int i=0;i<m_modlePos_c.Count;i++)
		{
			go3 = (GameObject)GameObject.Instantiate(aloneModelGroup[2]);
			go3.transform.parent = m_modlePos_c[i].transform;
			go3.transform.localPosition = Vector3.zero;
			go3.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			go3.transform.localRotation = new Quaternion();
			AloneModel alone = go3.GetComponent<AloneModel>();
			alone.MyFightPos = far_attackPos[i];
			alone.PosIndex = i;
			alone.SetAttackSpeed(CurAttackSpeed);
		}

	}

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void OnDestroy()
	{
		// Unsubscribing keeps the static event from calling a destroyed object.
		EventSysteam.MarchStartAttack-=MarchStartAttackFunc;
	}


	void MarchStartAttackFunc(marchinfo minfo)
	{
		// The march info is not checked, so every group reacts to every march's attack.
		if(GuideDramaAmendMgr.Is_GuideDAing || GuideDramaMgr.IsGuideDramaing)
		{
			CreatAmendEffectInDrama();
		}
	}
	
	//创建引导矫正特效
	private void CreatAmendEffectInDrama()
	{
		// 如果 GuideDramaAmendMgr.Instance.FireEffGroup 里面没有键值:AttackTarget，则创建特效
		if(!GuideDramaAmendMgr.Instance.FireEffGroup.ContainsKey(AttackTarget))
		{
			GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(MarchMgr.Instance.EffectPath+MarchMgr.Instance.EffectName_a));
			go.transform.localPosition = AttackTarget;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = new Quaternion();
			go.transform.SetMaterialRenderQueue(4500);
			
			GuideDramaAmendMgr.Instance.FireEffGroup.Add(AttackTarget,go);
		}
	}
	
	
	
	
	

}
