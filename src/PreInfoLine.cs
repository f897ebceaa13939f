/*
 * Holds the title and value labels of one attribute row.
 */
using UnityEngine;

public class PreInfoLine : MonoBehaviour  {
    public UILabel PreInfoTitle;
    public UILabel ProIndovalue;
}
