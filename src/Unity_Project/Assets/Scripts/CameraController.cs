/*
 * Frames the actor. After StartGame it plays a short intro that raises the camera to y 2.5 and
 * tilts it to 40 degrees, then shows the HUD. Every frame it eases along x and z to keep the actor
 * near the viewport centre. Update does nothing while the actor is inactive.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public Transform Actor;

    private Vector3 _firstPosition;
    private Vector3 _firstRotation;

    public GameObject Canvas;
    public GameObject Hud;
    public GameObject UI;

	// Use this for initialization
	void Start () {
    }

    private float _timer;

	// Update is called once per frame
	void Update () {
        if (!Actor.gameObject.activeSelf) { return; }

        if (_timer >= 0)
        {
            _timer -= Time.deltaTime;
            Vector3 position = transform.position;
            // Lerp clamps t = 1 - _timer / 0.7, so the first 0.2 s of the 0.9 s timer holds the
            // start pose, and the move ends as the timer reaches zero.
            position.y = Mathf.Lerp(_firstPosition.y, 2.5F, 1-_timer / 0.7F);
            transform.position = position;
            transform.eulerAngles = Vector3.Lerp(_firstRotation, new Vector3(40,0,0), 1 - _timer / 0.7F);
        }
        else if(_timer < 0)
        {
            if (!Hud.activeInHierarchy)
            {
                Hud.SetActive(true);
            }
        }
        

        Vector3 viewPos = Camera.main.WorldToViewportPoint(Actor.position);
        Vector3 p = transform.position;
        if (viewPos.x < 0.4F) { p.x = Mathf.Lerp(transform.position.x, Actor.position.x, Time.deltaTime); }
        if (viewPos.x > 0.6F) { p.x = Mathf.Lerp(transform.position.x, Actor.position.x, Time.deltaTime); }
        // viewPos.z is depth in world units, so z follows when the actor is nearer than 3.2 or
        // farther than 3.4.
        if (viewPos.z-2.8F < 0.4F) { p.z = Mathf.Lerp(transform.position.z, Actor.position.z-3F, Time.deltaTime); }
        if (viewPos.z-2.8F > 0.6F) { p.z = Mathf.Lerp(transform.position.z, Actor.position.z -3F, Time.deltaTime); }
        transform.position = p;
    }

    public void StartGame()
    {
        Actor.gameObject.SetActive(true);
        Actor.transform.position = new Vector3(19F, 0.15F, -4.75F);
        Actor.GetComponent<TapMechanix>().Start();
        for(int i = 0; i < Canvas.transform.childCount; i++)
        {
            Canvas.transform.GetChild(i).gameObject.SetActive(false);
        }
        UI.SetActive(false);
        _timer = 0.9F;
        _firstPosition = transform.position;
        _firstRotation = transform.eulerAngles;
    }
}
