/*
 * Holds an editor-assigned grid object reference and has no behavior of its own.
 */
using UnityEngine;
public class BottomPart_0 : MonoBehaviour {
    public GameObject m_Grid;
}
