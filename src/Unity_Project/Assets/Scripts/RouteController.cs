/*
 * Moves the object around the Route points in a loop at Speed units per second on the x–z plane.
 * It faces along each leg unless named woodenpiece. Route must be non-empty.
 */
using UnityEngine;

public class RouteController : MonoBehaviour {

    public float Speed;
    public Vector3[] Route;

    private int _currentDestination;
    private float _angle;
    
	// Use this for initialization
	void Start () {
        _currentDestination = 0;
        // Atan2(dz, dx) is the heading from +x toward +z. Yaw is 90 minus that in degrees, so a
        // point along +x gives angle 0 and yaw 90.
        _angle = Mathf.Atan2(Route[_currentDestination].z - transform.position.z, Route[_currentDestination].x - transform.position.x);
        if (name == "ship") { transform.eulerAngles = new Vector3(transform.eulerAngles.x, -90F - _angle * 180F / Mathf.PI, 0); }
        else if(name != "woodenpiece") { transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90F - _angle * 180F / Mathf.PI, 0); }
	}
	
	// Update is called once per frame
	void Update () {
		// A point nearer than one frame's step counts as reached. That frame only advances the
		// index, wrapping to 0.
		if(Vector3.Distance(Route[_currentDestination], transform.position) < Speed*Time.deltaTime)
        {
            _currentDestination = (_currentDestination+1) % Route.Length;
            _angle = Mathf.Atan2(Route[_currentDestination].z - transform.position.z, Route[_currentDestination].x - transform.position.x);
            if (name == "ship") { transform.eulerAngles = new Vector3(transform.eulerAngles.x, -90F - _angle * 180F / Mathf.PI, 0); }
            else if (name != "woodenpiece") { transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90F - _angle * 180F / Mathf.PI, 0); }
        }else
        {
            Vector3 p = transform.position;
            p.x = p.x + Speed * Mathf.Cos(_angle) * Time.deltaTime;
            p.z = p.z + Speed * Mathf.Sin(_angle) * Time.deltaTime;
            transform.position = p;
        }
    }
}
