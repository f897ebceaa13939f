// Stand-in for NGUI's UIFollowTarget: holds the world object an interface element follows.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
}
