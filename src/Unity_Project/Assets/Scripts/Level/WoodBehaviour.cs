/*
 * Spins the object about y at a random -30 to 30 degrees per second, drawing a new rate every 1.3
 * seconds; 20 turns it 26 degrees.
 */
using UnityEngine;

public class WoodBehaviour : MonoBehaviour {

    private float _timer;
    private float _destinationRotation;
	// Use this for initialization
	void Start () {
        _timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (_timer <= 0)
        {
            _destinationRotation = Random.Range(-30F, 30F);
            _timer = 1.3F;
        }
        else
        {
            _timer -= Time.deltaTime;
            transform.eulerAngles = transform.eulerAngles + new Vector3(0, _destinationRotation * Time.deltaTime, 0);
        }
    }
}
