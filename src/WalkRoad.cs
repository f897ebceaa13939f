/*
 * Draws a march line as a two-point LineRenderer whose texture tiles with the line length and
 * scrolls every frame once StartWalk has run. SetColors picks green, blue, red or white from who
 * owns the march and their alliance relative to the local player. Setting isDes destroys the
 * object 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class WalkRoad : MonoBehaviour
{
    /// <summary>
    /// StartWalk uses line directly, so it must already be assigned when StartWalk is called.
    /// </summary>
    public LineRenderer line;

    private float pointspeed;
	public float Walkspeed;

    private bool isInit;

    public bool isDes;
    void Awake()
    {
    }
    void Update()
    {
        if (isInit == true)
        {
            walkroad();
        }
        if (isDes == true)
        {
            // While isDes stays true, Update starts another rDestroy each frame until the first
            // one destroys the object.
            StartCoroutine(rDestroy());
        }
    }
    public void StartWalk(Vector3 _start, Vector3 _end, float _walkspeed)
    {
        SetLineLength(_start, _end);

        // The speed is doubled, and a zero or negative value becomes 1 so the texture always
        // moves.
        Walkspeed = _walkspeed * 2;
        if (Walkspeed <= 0)
        {
            Walkspeed = 1;
        }
        isDes = false;
        isInit = true;
    }

    void SetLine()
    {
        line = GetComponent<LineRenderer>();
    }

    void SetLineLength(Vector3 start, Vector3 end)
    {
        // The texture repeats once per 3 units of straight-line length: a 30-unit line gets a
        // scale of 10.
        float cur_dis = Mathf.Sqrt((start.x - end.x) * (start.x - end.x)
            + (start.y - end.y) * (start.y - end.y)   + (start.z - end.z) * (start.z - end.z));
        Vector2 offset = new Vector2(cur_dis/3f, 1);
        line.material.SetTextureScale("_MainTex", offset);
        line.SetPosition(0, start);
        line.SetPosition(1, end);
    }

    void walkroad()
    {
        // For frame times up to 1 s, this equals pointspeed - Walkspeed * deltaTime, so the offset
        // falls by Walkspeed per second.
        pointspeed = Mathf.Lerp(pointspeed, pointspeed - Walkspeed, Time.deltaTime);
        Vector2 uv = new Vector2(pointspeed, 0);
        line.material.SetTextureOffset("_MainTex", uv);
    }

    IEnumerator rDestroy()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 设置行军线的颜色
    /// </summary>
    public void SetColors(marchinfo march,bool isgo)
    {
        // Checks run in order: own march; then, if the player is in a league, ally, returning,
        // target in own league, other; without a league, returning, target is self, other.
        WalkRoadColorType type;
        if (march.UserID == DataMgr.Instance.UserData.UserID)
        {
            Log.D("自己行军队列");
            type = WalkRoadColorType.Self;
        }
        else if (DataMgr.Instance.LeagueData.SelfLeagueID != 0)
        {
            if (march.league_id == DataMgr.Instance.LeagueData.SelfLeagueID)
            {
                Log.D("盟友行军队列");
                type = WalkRoadColorType.Ally;
            }
            else if (isgo == false)
            {
                Log.D("别人的回城队列");
                type = WalkRoadColorType.Other;
            }
            else if (march.target_league_id == DataMgr.Instance.LeagueData.SelfLeagueID)
            {
                Log.D("自己联盟的人被攻击");
                type = WalkRoadColorType.BeAttacked;
            }
            else
            {
                Log.D("其他情况的行军队列");
                type = WalkRoadColorType.Other;
            }
        }
        else if (isgo == false)
        {
            Log.D("回城队列");
            type = WalkRoadColorType.Other;
        }
        else if (march.target_userid == DataMgr.Instance.UserData.UserID)
        {
            Log.D("被攻击的是自己");
            type = WalkRoadColorType.BeAttacked;
        }
        else
        {
            Log.D("其他情况的行军队列");
            type = WalkRoadColorType.Other;
        }
        Log.D("行军线的颜色类型为:{0}",type.ToString());
        switch (type)
        {
            case WalkRoadColorType.Self:
                // Colours are written as 0–255 channel values divided by 255; the same colour is
                // given to both ends.
                line.SetColors(
                    new Color(0, 255f / 255f, 54f / 255f), new Color(0, 255f / 255f, 54f / 255f));
                break;
            case WalkRoadColorType.Ally:
                line.SetColors(
                    new Color(51f / 255f, 153f / 255f, 255f / 255f), new Color(51f / 255f, 153f / 255f, 255f / 255f));
                break;
            case WalkRoadColorType.BeAttacked:
                line.SetColors(
                    new Color(255f / 255f, 18f / 255f, 18f / 255f), new Color(255f / 255f, 18f / 255f, 18f / 255f));
                break;
            case WalkRoadColorType.Other:
                line.SetColors(
                    Color.white, Color.white);
                break;
        }
    }
}
