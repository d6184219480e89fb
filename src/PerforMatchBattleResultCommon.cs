using UnityEngine;

/// <summary>
/// This class has no behavior.
/// </summary>
public class PerforMatchBattleResultCommon : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
