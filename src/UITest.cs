/*
 * Move tweens this object through the local-space points in paths over 1.2 seconds, facing its
 * direction of travel.
 */
using UnityEngine;

public class UITest : MonoBehaviour {
	public Vector3[] paths = new Vector3[3];

	public void Move () {
		iTween.MoveTo(gameObject,iTween.Hash("path",paths,"easeType",iTween.EaseType.easeInOutQuad,"looptype",iTween.LoopType.none,"islocal",true ,"orienttopath",true,"time",1.2f));
	}
}
