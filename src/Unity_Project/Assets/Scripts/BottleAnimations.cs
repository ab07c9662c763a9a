/*
 * Drifts the object's height and tilt toward random targets and ends the round when it collides
 * with an Enemy- or Hawaii-tagged object. Height and pitch/yaw run separate loops: each picks a
 * target, then eases toward it for a random 0.7 to 1.9 seconds. A collision shows Results with a
 * tag-specific set of its first three children, hides the HUD, shows the Menu's second child and
 * deactivates this object.
 */
using UnityEngine;

public class BottleAnimations : MonoBehaviour {

    public GameObject Results;
    public GameObject HUD;
    public GameObject Menu;

	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Both timers start at zero, so the first Update picks targets at once.
    /// </summary>
    private float _heightTimer;
    private float _angleTimer;
    private float _heightDestination;
    private float _angleDestination;
    private float _yawDestination;

    private const float _MIN_ = 0F;
    private const float _MAX_ = 0.15F;
	// Update is called once per frame
	void Update () {
        if (_heightTimer <= 0)
        {
            _heightDestination = Random.Range(_MIN_, _MAX_);
            _heightTimer = Random.Range(0.7F, 1.9F);
        }
        else
        {
            _heightTimer -= Time.deltaTime;
            Vector3 position = transform.position;
            // Lerp with t = deltaTime closes that fraction of the remaining gap each frame, about
            // 1/60 at 60 fps, so motion slows as the target nears.
            position.y = Mathf.Lerp(position.y, _heightDestination, Time.deltaTime);
            transform.position = position;
        }

        if (_angleTimer <= 0)
        {
            _angleDestination = Random.Range(230F, 310F);
            _yawDestination = Random.Range(-25F, 25F);
            _angleTimer = Random.Range(0.7F, 1.9F);
        }
        else
        {
            _angleTimer -= Time.deltaTime;
            Vector3 angles = transform.eulerAngles;
            angles.x = Mathf.Lerp(angles.x, _angleDestination, Time.deltaTime);
            angles.y = Mathf.LerpAngle(angles.y, _yawDestination, Time.deltaTime);
            transform.eulerAngles = angles;
        }
    }


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            Results.SetActive(true);
            Results.transform.GetChild(0).gameObject.SetActive(true);
            Results.transform.GetChild(1).gameObject.SetActive(false);
            Results.transform.GetChild(2).gameObject.SetActive(false);
            HUD.gameObject.SetActive(false);
            Menu.transform.GetChild(1).gameObject.SetActive(true);
            gameObject.SetActive(false);
            // The sound comes from the other object's AudioSource, so deactivating this object
            // just before does not silence it.
            col.gameObject.GetComponent<AudioSource>().Play();
        }
        if(col.gameObject.tag == "Hawaii")
        {
            Results.SetActive(true);
            Results.transform.GetChild(0).gameObject.SetActive(false);
            Results.transform.GetChild(1).gameObject.SetActive(true);
            Results.transform.GetChild(2).gameObject.SetActive(true);
            HUD.gameObject.SetActive(false);
            Menu.transform.GetChild(1).gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
