/*
 * Holds a user id, an AID and three counters (ACount, hurtCont, DeadCont), all starting at zero.
 */
using UnityEngine;

public class Army_Info
{
	public ulong userid = 0;
	public uint AID = 0;
	public int ACount = 0;
	public int hurtCont = 0;
	public int DeadCont = 0;
}
