using UnityEngine;

public class rotateMe : MonoBehaviour {
    public float speed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along world x at speed units per second. A negative speed moves left.
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
	}
}
