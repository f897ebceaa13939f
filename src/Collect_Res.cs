/*
 * Pairs a resource type with a collected amount that starts at zero.
 */
using UnityEngine;

public class Collect_Res
{
	public Res_Type Rtype;
	public long RCount = 0;
}
