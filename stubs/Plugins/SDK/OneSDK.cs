// Stands in for the OneSDK channel SDK: no channel stands behind it, so it never registers, signs in or takes payment.
using UnityEngine;

public class OneSDK : MonoBehaviour
{
	// Never set: with no channel SDK present, SoltaLor takes its no-SDK paths (guest login, in-game exit dialog).
	public static OneSDK ins;

	public void Login(string extendInfo)
	{
		Debug.Log("OneSDK: no channel SDK, not signed in");
	}

	public void Pay(string productId, string productName, string productDesc)
	{
		Debug.Log("OneSDK: no channel SDK, " + productId + " not paid");
	}

	public bool IsSupportFunction(string functionName)
	{
		return false;
	}

	public void Exit()
	{
	}

	public void ShowFloatWindow()
	{
	}

	public void HideFloatWindow()
	{
	}

	public void SendRoleInfo(string type)
	{
	}
}
