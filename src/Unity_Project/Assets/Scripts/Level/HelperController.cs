using UnityEngine;

public class HelperController : MonoBehaviour {

    void KillItWithFire()
    {
        // This destroys the whole GameObject, not just this component.
        Destroy(gameObject);
    }
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
