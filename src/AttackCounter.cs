using UnityEngine;

/// <summary>
/// Holds a per-weapon attack count that other components read and write.
/// </summary>
public class AttackCounter : MonoBehaviour {

	//锯条特有功能
	public float atkCount;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
