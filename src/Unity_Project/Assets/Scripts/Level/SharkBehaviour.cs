using UnityEngine;

public class SharkBehaviour : MonoBehaviour {
    float _sharkSpeed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Spins about Y at 90 degrees per second, a full turn every four seconds.
        transform.eulerAngles = transform.eulerAngles + new Vector3(0, 90 * Time.deltaTime, 0);
    }
}
