using UnityEngine;

/// <summary>
/// Holds the labels for a city tab: city name, maximum hero count and current hero count.
/// </summary>
public class HeroListTabInfo : MonoBehaviour {
    public UILabel CityName;
    public UILabel HeroMaxNum;
    public UILabel HeroCurNum;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}
}
