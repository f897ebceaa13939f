/*
 * Scrolls a text list of notes line by line. AddText loads the lines and sizes the history so that
 * all of them are kept. StartMoveText runs a loop that, every waitTime, advances the scroll bar by
 * one line step and jumps back to the top after reaching the end.
 */
using System.Collections;
using UnityEngine;

public class mItemText : MonoBehaviour
{
    public float waitTime = 1f;

    public UITextList mTextList;
    public UIScrollBar mScrollBar;

    private int lineNum;
    private float target;
    private bool move;

    public void AddText(string[] str)
    {
        if (mTextList == null)
        {
            mTextList = transform.GetComponentInChildren<UITextList>();
        }
        lineNum = str.Length;
        mTextList.paragraphHistory = lineNum;
        foreach (var str1 in str)
        {
            mTextList.Add(str1);
        }
    }

    public void StartMoveText()
    {
        move = true;
        StartCoroutine(MoveText());
    }

    IEnumerator MoveText()
    {
        while (move)
        {
            if (mScrollBar != null && lineNum != 0)
            {
                if (target == 1 && (lineNum - 1) > 0)
                {
                    // With 3 lines the step is 0.5, so the value goes 0, 0.5, 1, and then resets
                    // to 0 on the next tick.
                    mScrollBar.value += 1/(float) (lineNum - 1);
                    if (mScrollBar.value == 1)
                    {
                        target = 0;
                    }
                }
                else
                {
                    mScrollBar.value = 0;
                    target = 1;
                }
            }
            yield return new WaitForSeconds(waitTime);
        }
    }
}
