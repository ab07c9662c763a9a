/*
 * Runs one timed round of click steering: a 100-second countdown in the HUD, a left-click move
 * with a 1.9-second cooldown and a right-click move with a 0.9-second cooldown, each drawn as a
 * filling bar. A click sets the Player-tagged body's velocity away from the click point and spawns
 * a Wave or Wind object here. Start must run before Update, since it caches the Player body and
 * refills the bars; CameraController calls it again for each new game.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapMechanix : MonoBehaviour {

    enum Directions
    {
        East, West, North, South
    }

    public GameObject Wave;
    public GameObject Wind;

    public RectTransform CoolDownElement1;
    public RectTransform CoolDownElement2;

    public GameObject Menu;

    public GameObject HUD;
    public GameObject Results;

    /// <summary>
    /// Seconds left on the left-click cooldown; zero or below means ready. _coolDown is the same
    /// for the right click.
    /// </summary>
    private float _timer;
    private float _coolDown;
    private float _force;
    private float _windForce;
    
    private Rigidbody _actorBody;
    private Transform _actorTransform;
    private float _chronometer;

    private const float _COOLDOWN_LIMIT_ = 1.9F;
    private const float _COOLDOWN_THRESHOLD = 0.9F;
   
    // Use this for initialization
    public void Start () {
        _chronometer = 100F;
        _timer = 0;
        _coolDown = 0;
        _force = 1F;
        _windForce = 0.5F;

        // Requires an active object tagged Player when this runs.
        _actorBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        _actorTransform = GameObject.FindGameObjectWithTag("Player").transform;
        
        CoolDownElement1.sizeDelta = new Vector3(125, 20);
        CoolDownElement2.sizeDelta = new Vector3(125, 20);
        CoolDownElement1.GetComponent<Image>().color = new Color(19F / 255, 143F / 255, 86F / 255);
        CoolDownElement2.GetComponent<Image>().color = new Color(19F / 255, 143F / 255, 86F / 255);

        Results.gameObject.SetActive(false);
        HUD.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        // Timeout shows the same Results children as a bottle hitting an Enemy. Disabling this
        // object stops later Updates, and the return skips input this frame.
        _chronometer -= Time.deltaTime;
        if (_chronometer <= 0)
        {
            Results.SetActive(true);
            Results.transform.GetChild(0).gameObject.SetActive(true);
            Results.transform.GetChild(1).gameObject.SetActive(false);
            Results.transform.GetChild(2).gameObject.SetActive(false);
            HUD.gameObject.SetActive(false);
            Menu.transform.GetChild(1).gameObject.SetActive(true);
            gameObject.SetActive(false);
            return; 
        }
        else
        {
            HUD.GetComponent<Text>().text = Mathf.RoundToInt(_chronometer)+"";
        }


        // A click during cooldown is ignored. Because of the else-if chain, the click frame does
        // not also count the cooldown down.
        if (Input.GetMouseButtonDown(0) && _timer <= 0)
        {
            float angle = FindTapAngle();
            MoveActor(angle, _force);
            _timer = _COOLDOWN_LIMIT_;
            GameObject tempObj = Instantiate(Wave, new Vector3(transform.position.x, 0.3F, transform.position.z), Quaternion.identity);
            tempObj.transform.eulerAngles = new Vector3(0, 180 - angle * 180 / Mathf.PI, 0);
            CoolDownElement1.GetComponent<Image>().color = new Color(201F / 255, 46F / 255, 75F / 255);
        }else if(_timer > 0)
        {
            _timer -= Time.deltaTime;
            // The bar widens from 0 to 125 as the cooldown runs out: 0.95 s left gives 125 × 0.95
            // / 1.9 = 62.5.
            CoolDownElement1.sizeDelta = new Vector3(125 * (_COOLDOWN_LIMIT_ - _timer) / _COOLDOWN_LIMIT_, 20);
        }else if(_timer <= 0)
        {
            // Reached only once the cooldown is at or below zero, restoring the ready colour.
            CoolDownElement1.GetComponent<Image>().color = new Color(19F / 255, 143F / 255, 86F / 255);
        }


        // Same flow as the left click, with half the speed and the shorter cooldown.
        if (Input.GetMouseButtonDown(1) && _coolDown <= 0)
        {
            float angle = FindTapAngle();
            MoveActor(angle, _windForce);
            _coolDown = _COOLDOWN_THRESHOLD;
            GameObject tempObj = Instantiate(Wind, new Vector3(transform.position.x, 0.3F, transform.position.z), Quaternion.identity);
            tempObj.transform.eulerAngles = new Vector3(0, -angle * 180 / Mathf.PI, 0);
            CoolDownElement2.GetComponent<Image>().color = new Color(201F / 255, 46F / 255, 75F / 255);
        }
        else if (_coolDown > 0)
        {
            _coolDown -= Time.deltaTime;
            CoolDownElement2.sizeDelta = new Vector3(125 * (_COOLDOWN_THRESHOLD - _coolDown) / _COOLDOWN_THRESHOLD, 20);
        }
        else if (_coolDown < 0)
        {
            CoolDownElement2.GetComponent<Image>().color = new Color(19F / 255, 143F / 255, 86F / 255);
        }

        // The Minus key moves this object to a fixed point, regardless of the round.
        if (Input.GetKeyDown(KeyCode.Minus))
        {
            transform.position = new Vector3(-19, 0.15F, 3.3F);
        }
    }

    /// <summary>
    /// Picks the axis on which the click lies farther from the actor in viewport space, then the
    /// side of the actor the click falls on.
    /// </summary>
    private Directions FindTapDirection()
    {
        Vector3 mouseClick = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        Vector3 p = Camera.main.WorldToViewportPoint(_actorTransform.position);
        float dif1 = Mathf.Abs(mouseClick.x - p.x);
        float dif2 = Mathf.Abs(mouseClick.y - p.y);

        if(dif1 > dif2)
        {
            return mouseClick.x < p.x ? Directions.West : Directions.East;
        }
        else
        {
            return mouseClick.y < p.y ? Directions.South : Directions.North;
        }
    }

    /// <summary>
    /// Both points are in viewport space, and the angle points from the click toward the actor. A
    /// click directly left of the actor gives dx &gt; 0, dy = 0 and angle 0.
    /// </summary>
    private float FindTapAngle()
    {
        Vector3 mouseClick = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        Vector3 p = Camera.main.WorldToViewportPoint(_actorTransform.position);
        return Mathf.Atan2(p.y - mouseClick.y, p.x - mouseClick.x);

    }

    /// <summary>
    /// Pushes with AddForce at _force, opposite to the tapped side.
    /// </summary>
    private void MoveActor(Directions direction)
    {
        if(direction == Directions.West)
        {
            _actorBody.AddForce(_force, 0, 0);
        }else if (direction == Directions.East)
        {
            _actorBody.AddForce(-_force, 0, 0);
        }else if (direction == Directions.North)
        {
            _actorBody.AddForce(0, 0, -_force);
        }else
        {
            _actorBody.AddForce(0, 0, _force);
        }
    }

    /// <summary>
    /// Viewport x maps to world x and viewport y to world z. The velocity is overwritten and its
    /// vertical part zeroed, so angle 0 and force 1 give (1, 0, 0) whatever the prior motion.
    /// </summary>
    private void MoveActor(float angle, float force)
    {
        _actorBody.velocity = new Vector3(force * Mathf.Cos(angle), 0, force * Mathf.Sin(angle));
    }
}
