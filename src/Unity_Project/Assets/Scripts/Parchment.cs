/*
 * Hides its own object five seconds after each time it is enabled.
 */
using UnityEngine;

public class Parchment : MonoBehaviour {
	
	private float _timer;

	void OnEnable () {
        _timer = 0F;
	}

    void Update()
    {
        _timer += Time.deltaTime;
        if (_timer > 5F) { gameObject.SetActive(false); }
    }
}
