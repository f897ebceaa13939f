/*
 * Pairs a map GameObject with its display parent and an in-use flag.
 */
using UnityEngine;

public class contMapInfo  {
	
	public GameObject contMap;
	public GameObject m_ShowParent;
	public bool isUsed;
}
