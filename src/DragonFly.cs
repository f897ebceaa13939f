/*
 * Drives the city dragon: it picks a random idle action, moves the dragon through a climb, circle
 * and return flight while the "fly_city" clip plays, and shows a gift or chest tag from the gift
 * countdown. Awake hooks DragonGiftTick into TickMgr and requests box data, and each tick stores
 * the shortest remaining time in t. FixedUpdate reads the current clip every physics step and, by
 * its name, pins the home pose, moves the dragon or toggles the tags. Reset must run first, since
 * it saves the home pose that idle and landing snap back to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DragonFly : MonoBehaviour
{
    
    const string Key = "ActionCMD";

    public static DragonFly Instance;

    GameObject tag1;
    GameObject tag2;

    UILabel lbl1;

    private Animator ani;

    AnimationInfo[] clips;

    internal Transform _shadow;


    private float curTime = 0f;

    private string clipName;


    private bool hasPlay = false;

    private Vector3 _center = new Vector3(-1.69f, 2.4f, 32.82f) + new Vector3(-0.07776272f, -0.3291664f, -0.2000001f);

	private List<Vector3> _targets = new List<Vector3>();

	    
	/// <summary>
	/// Home point, set as a local position here and then replaced in Reset by the resulting world
	/// position.
	/// </summary>
	internal Vector3 _org = new Vector3(-49.18f, 16.46f, 116.74f);

	internal Quaternion _rot;

	internal Vector3 _pos1 = new Vector3(-82.8f, 85f, -22.5f);

	internal Vector3 _curPos;
	private int _curAction = 11;
	internal float _curTime;
    /// <summary>
    /// Shortest gift time left. It is -1 until the first tick, so tag1 (needs t &gt; 0) and tag2
    /// (needs t == 0) both stay hidden until then.
    /// </summary>
    private int t=-1;

    private float upTime = 3;//上天的时间

    private void Awake()
    {
		Instance = this;
		this._shadow = this.transform.FindChild("Shadow");
        this.ani = GetComponent<Animator>();

        //监听时间
        TickMgr.Instance.DragonGiftTick += DragonGiftTick;

        //发消息
        TickMgr.Instance.ReqBoxInfo(BoxType.All);
        
        // Gives the city's dragon collider a DragonCollider component if it lacks one, so taps on
        // it can open the gift page.
        Transform colliderTr = CitySceneMgr.Instance.mCityCollider.FindChild("landDragon");
        if (colliderTr)
        {
            DragonCollider cldBuff = colliderTr.GetComponent<DragonCollider>();
            if (!cldBuff)
            {
                cldBuff = colliderTr.gameObject.AddComponent<DragonCollider>();
            }
        }
    }

	public void Reset()
	{
		Log.D("Dragon Fly Reset");

        BoxCollider col = GetComponent<BoxCollider>();
        if(col)
        {
            col.size = new Vector3(0.5f, 0.5f, 0.8f);
            Log.D("Dragon Fly Reset BoxCollider Size:{0}", col.size);
        }

		transform.localPosition = _org;

		transform.localRotation = Quaternion.Euler(0f, -130f, 0f);

		transform.localScale = new Vector3(50f, 50f, 50f);

		// FixedUpdate writes these back as world values on idle and landing, so they are saved
		// after the local placement above.
		this._org = this.transform.position;

		this._rot = this.transform.rotation;

        LoadTag(1);

        LoadTag(2);

        PlayIdle();

    }

    /// <summary>
    /// Clones a tag template from the scene-tag page, places it with SetGridChild under CityLvTag
    /// and removes its tweens. Type 1 clones "Dragon_gift" and keeps its label for the countdown,
    /// and any other type clones "Dragon_chest". Both sit 17 units above the dragon, the gift tag 5
    /// units further along -x, and both start hidden.
    /// </summary>
    void LoadTag(int type)
    {
        UIData data = UIMgr.Instance.GetPage(EUIPage.UI_SceneTag);

		if (type == 1)
        {
            if (data.UIGo != null)
            {
                tag1 = GameObject.Instantiate(data.UIGo.transform.FindChild("Dragon_gift").gameObject) as GameObject;
                if (tag1)
                {
                    lbl1 = tag1.transform.FindChild("lbl_Name").GetComponent<UILabel>();

					UIUsefulTool.SetGridChild(tag1, UIMgr.Instance.SceneTagRoot.Find("CityLvTag"), 70f, Vector3.zero, Quaternion.Euler(45f, 0f, 0f), true);

                    Destroy(tag1.GetComponent<UIPlayTween>());

					Destroy(tag1.GetComponent<TweenPosition>());

					tag1.transform.position = this.transform.position + new Vector3(-5f, 17f, 0f);
                    
                    tag1.SetActive(false);
                }
            }
        }
        else
        {
			if (data.UIGo != null)
            {
				tag2 = GameObject.Instantiate(UIMgr.Instance.GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("Dragon_chest").gameObject) as GameObject;

                if (tag2)
                {
					UIUsefulTool.SetGridChild(tag2, UIMgr.Instance.SceneTagRoot.Find("CityLvTag"), 70f, Vector3.zero, Quaternion.Euler(45f, 0f, 0f), true);

                    Destroy(tag2.GetComponent<UIPlayTween>());

					Destroy(tag2.GetComponent<TweenPosition>());

					tag2.transform.position = this.transform.position + new Vector3(0f, 17f, 0f);

                    tag2.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// The cloned tags are separate objects, not children of the dragon, so they are destroyed
    /// here.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        //取消监听
        if (TickMgr.Instance)
        {
            TickMgr.Instance.DragonGiftTick -= DragonGiftTick;
        }

        if (tag1)
        {
            Destroy(tag1);
        }

        if (tag2)
        {
            Destroy(tag2);
        }

        tag1 = null;
        tag2 = null;
    }

    void DragonGiftTick()
    {

        if (TickMgr.Instance != null 
            && TickMgr.Instance.dragonMagicBox != null 
            && TickMgr.Instance.dragonGoldBox != null)
        {
            // Example: a gold box at 120 and a magic box at 45 give t = 45.
            t = Mathf.Min(TickMgr.Instance.dragonGoldBox.left_time,
                TickMgr.Instance.dragonMagicBox.left_time);
            
            if (lbl1)
            {
                lbl1.text = UIUsefulTool.FormatTimeStr(t);
            }
        }
        else
        {
            Log.E("DragonFly.DragonGiftTick 还没有获取到相关的巨龙数据 ");
        }
    }

	IEnumerator Delay(float time, System.Action callback)
	{
		yield return new WaitForSeconds(time);

		callback();
	}

    private void FixedUpdate()
    {
        if (!ani)
        {
            ani = GetComponent<Animator>();
        }

        if (!ani)
        {
            Log.E("ani==null:" + (ani == null));
            return;
        }

        clips = ani.GetCurrentAnimationClipState(0);//通过参数指定的层获取到当前层所播放动画剪辑的信息，返回值AnimatorClipInfo数组。

        if (clips != null && clips.Length > 0 && clips[0].clip != null)//如果剪辑数组信息不为空，指定层播放动画剪辑信息也不为空
        {
            clipName = clips[0].clip.name.Trim();//获取剪辑的动画名

            // Both idle clips pin the saved home pose, restore the shadow size, and clear the
            // flight timer and the leg target.
            if (IsIdle())
            {
                this.transform.position = _org;

                this.transform.rotation = _rot;

                _shadow.localScale = Vector3.one * 0.09693384f;

                curTime = 0;

                _targets.Clear();
            }
            else if (clipName == "down_city")
            {
                this.transform.position = _org;

                this.transform.rotation = _rot;

                _shadow.localScale = Vector3.one * 0.09693384f;

                curTime = 0;

                _targets.Clear();

                PlayIdle();
            }
            else if (clipName == "fly_city")
            {
                // Cleared so the next landing can choose an idle action again.
                hasPlay = false;

                curTime += Time.deltaTime;

                // By curTime: up to upTime (3 s) the dragon climbs toward _pos1, from 3 to 11 s it
                // circles _center, and after 11 s it glides back to _org. The 11 s test comes
                // first, so the return wins.
                if (curTime > 11)
                {
                    // An empty list marks a new leg, whose start point is captured and whose timer
                    // is reset once.
                    if (_targets.Count == 0)
                    {
                        this._curPos = this.transform.position;
                        this._targets.Add(this._org);

                        this._curTime = 0f;
                    }

                    this._curTime += Time.deltaTime;

                    // Clamped so the dragon stops at _org; 1.5 s into the return, factor is 0.5
                    // and the dragon is halfway.
                    float factor = this._curTime / upTime;

                    if (factor > 1f)
                    {
                        factor = 1f;
                    }

                    Vector3 dir = _targets[0] - _curPos;

                    this.transform.position = _curPos + dir * factor;

                    Quaternion target = Quaternion.LookRotation(dir);

                    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, target, Time.deltaTime * 2.15f);
                }
                else if (curTime > upTime)
                {
                    // Clearing the list lets the return leg capture its own start point.
                    this._targets.Clear();

                    FlyAround();
                }
                else
                {
                    if (_targets.Count == 0)
                    {
                        this._curPos = this.transform.position;
                        this._targets.Add(this._pos1);

                        this._curTime = 0f;
                    }

                    this._curTime += Time.deltaTime;

                    float factor = this._curTime / upTime;

                    Vector3 dir = _targets[0] - _curPos;

                    this.transform.position = _curPos + dir * factor;

                    // Applied every step, so the shadow shrinks faster as factor grows; idle
                    // restores its size.
                    _shadow.transform.localScale *= (1f - factor);

                    Quaternion target = Quaternion.LookRotation(dir);

                    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, target, Time.deltaTime * 2.15f);
                }
            }
            // When idle, tag1 shows while t > 0 and tag2 shows at t == 0, with any missing tag
            // reloaded first; in other clips both are hidden.
            if (IsIdle())
            {
                if (tag1 == null)
                    LoadTag(1);

				if(tag1 != null)
                    tag1.SetActive(t > 0);

                if (tag2 == null)
                    LoadTag(2);

                if (tag2 != null)
                    tag2.SetActive(t == 0);
            }
            else
            {
                    if (tag1 == null)
                        LoadTag(1);

                    if (tag1)
                        tag1.SetActive(false);

                    if (tag2 == null)
                        LoadTag(2);

                    if (tag2)
                        tag2.SetActive(false);
            }

        }
        else
        {
            Log.E("clips != null:" + (clips != null));

            if (clips != null)
            {
                Log.E("Clips Length:" + clips.Length);

                if (clips.Length > 0)
                {
                    Log.E("Clip==null:" + (clips[0].clip == null));
                }
            }
        }
    }

    /// <summary>
    /// Circles _center about -up at 20 degrees per second and eases the facing toward a direction
    /// whose horizontal part is perpendicular to the offset from the centre, which points along the
    /// circle.
    /// </summary>
    private void FlyAround()
    {
        this.transform.RotateAround(_center, -Vector3.up, Time.deltaTime * 20f);

		Vector3 dir = this.transform.position;

		dir = new Vector3(dir.x, 0f, dir.z) - new Vector3(_center.x, 0, _center.z);

		Quaternion target = Quaternion.LookRotation(new Vector3(-dir.z, this.transform.position.y, dir.x));

		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, target, Time.deltaTime * 2.15f);
    }

    private bool IsIdle()
    {
        return clipName == "watting1_city" || clipName == "watting2_city";
    }

    private void PlayIdle()
    {
        if (hasPlay)
        {
            return;
        }

        hasPlay = true;

        // Random.Range(0, 1000) gives 0 to 999; an odd result picks 12 and an even one picks 11.
        int actionCMD = Random.Range(0, 1000) % 2 != 0 ? 12 : 11;

        this._curAction = actionCMD;

        if (ani)
        {
            ani.SetInteger(Key, actionCMD);

            // Resetting the parameter to 0 after 0.1 s leaves the action set only briefly.
            StartCoroutine(Delay(0.1f, () =>
            {
                ani.SetInteger(Key, 0);
            }));
        }
    }
}
