/*
 * Declares GUIMemLeakMgr as a Singleton subclass with no members of its own.
 */
using UnityEngine;

public class GUIMemLeakMgr : Singleton<GUIMemLeakMgr>
{
}
