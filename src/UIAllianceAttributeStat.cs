using UnityEngine;

/// <summary>
/// The statistics tab of the alliance screen; UIAllianceMain tells it which alliance is shown.
/// </summary>
public class UIAllianceAttributeStat : MonoBehaviour
{
    public uint m_Choiced_Leagueid;
}
