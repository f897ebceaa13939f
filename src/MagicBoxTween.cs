/*
 * Groups several card animations and reports once when all of them have finished. MagicBoxTween
 * wraps each GameObject in a MagicCardTween and counts the callbacks from the cards. When that
 * count equals the number of cards, it raises its own OnFinished. Each MagicCardTween waits for
 * its position and scale tweens to end. Stop snaps a card to its tween end values, destroys those
 * tweens and counts them as finished, so the group callback still arrives when the animation is
 * cut short.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MagicBoxTween
{
    private readonly MagicCardTween[] _cards;
    public Action OnFinished;
    /// <summary>
    /// Counts the cards that have reported. With an empty list no card ever reports, so OnFinished
    /// is never raised.
    /// </summary>
    private int _finishCount;

    public MagicBoxTween(List<GameObject> gos)
    {
        _cards = new MagicCardTween[gos.Count];
        for (int i = 0, len = gos.Count; i < len; i++)
        {
            _cards[i] = new MagicCardTween(gos[i]);
            _cards[i].OnFinished = Finished;
        }
    }

    private void Finished()
    {
        _finishCount++;
        // The test is equality, so the callback fires on the call that completes the set. Further
        // calls push the count past the length without raising it again.
        if (_finishCount == _cards.Length)
        {
            if (OnFinished != null)
                OnFinished();
        }
    }

    public void StopAll()
    {
        for (int i = 0, len = _cards.Length; i < len; i++)
        {
            _cards[i].Stop();
        }
    }
}

public class MagicCardTween
{
    private readonly TweenPosition _tp;
    private readonly TweenScale _ts;
    private readonly TweenRotation _tr;
    private readonly Transform _trans;
    public Action OnFinished;
    /// <summary>
    /// Counts finish events from the position and scale tweens. The value two means both have
    /// ended.
    /// </summary>
    private int _finishCount;

    public MagicCardTween(GameObject go)
    {
        _trans = go.transform;
        _tp = go.GetComponent<TweenPosition>();
        _tp.onFinished.Add(new EventDelegate(Finished));
        _ts = go.GetComponent<TweenScale>();
        _ts.onFinished.Add(new EventDelegate(Finished));
        // The rotation is reset and any TweenRotation is destroyed, so only two tweens drive the
        // card, which is why Finished waits for two. Afterwards _tr tests false, so the rotation
        // branch in Stop is not taken.
        go.transform.localRotation = Quaternion.identity;
        _tr = go.GetComponent<TweenRotation>();
        if (_tr)
        {
            MonoBehaviour.Destroy(_tr);
            _tr = null;
        }
    }

    private void Finished()
    {
        _finishCount++;
        if (_finishCount == 2)
        {
            if (OnFinished != null)
                OnFinished();
        }
    }

    public void Stop()
    {
        // The count is reset, unless the card has already reported, so the card raises
        // OnFinished exactly once, however far the tweens had already run.
        _finishCount = _finishCount >= 2 ? 2 : 0;
        // Each tween is snapped to its end value and destroyed, then Finished is called in place
        // of the callback the destroyed tween will no longer send. Example: count 1 (position
        // done) resets to 0, then rises to 1 and 2, and OnFinished is raised once.
        _trans.localPosition = _tp.to;
        MonoBehaviour.Destroy(_tp);
        Finished();
        _trans.localScale = _ts.to;
        MonoBehaviour.Destroy(_ts);
        Finished();
        if (_tr)
        {
            _trans.localRotation = Quaternion.Euler(_tr.to);
            MonoBehaviour.Destroy(_tr);
            Finished();
        }
    }
}
