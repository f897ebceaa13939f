/*
 * Plain data record for one city land plot; a new instance is an empty, locked plot of size 1 with
 * no building.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityLandInfo
{
    public int LandID;

    public bool isOut;

    public int Size;

    public List<int> FixBType;

    public CityBuildInfo Build;

    public landState State;


    public CityLandInfo()
    {
        LandID = 0;
        isOut = false;
        Size = 1;
        FixBType = new List<int>();
        Build = null;
        State = landState.locked;
    }
}
