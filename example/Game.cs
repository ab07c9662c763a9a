// Does the host's part that Unity does for the game: builds the scene that the scripts expect,
// runs its frames and takes typed commands, one a line: play, left X Y, right X Y, minus, wait S.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// Run starts a game on play only while either button is visible, and Frame moves the bottle
    /// and tests it for hits.
    /// </summary>
    readonly GameObject _bottle, _playButton, _playAgainButton;
    readonly CameraController _cameraController;
    // How long each object has been running, from its Start.
    readonly Dictionary<GameObject, float> _ages = new Dictionary<GameObject, float>();

    /// <summary>
    /// The scene is static, so it is cleared first; otherwise a second Game, such as one per test,
    /// would also run the first one's objects. Fields are wired before any script gets OnEnable,
    /// Start or Update.
    /// </summary>
    public Game()
    {
        GameObject.scene.Clear();
        // Run's wait 1 thus runs 50 frames.
        Time.deltaTime = 0.02F;

        var camera = Make("Main Camera", new Vector3(19, 6, -10), "MainCamera");
        camera.transform.eulerAngles = new Vector3(60, 0, 0);
        camera.AddComponent<Camera>();
        _cameraController = camera.AddComponent<CameraController>();
        // Hidden at first, so Frame neither runs its scripts nor moves it nor tests it for hits
        // until SetActive(true) is called on it.
        _bottle = Make("bottle", new Vector3(19, 0.15F, -4.75F), "Player");
        _bottle.transform.eulerAngles = new Vector3(270, 0, 0);
        _bottle.SetActive(false);
        _bottle.AddComponent<Rigidbody>();
        var canvas = Make("Canvas");
        Make("Title", parent: canvas);
        _playButton = Make("Play", parent: canvas);
        var ui = Make("UI");
        var hud = Make("HUD");
        hud.SetActive(false);
        hud.AddComponent<Text>();
        var results = Make("Results");
        results.SetActive(false);
        Make("Lose", parent: results);
        Make("Win", parent: results);
        Make("Win item", parent: results);
        var menu = Make("Menu");
        Make("Menu panel", parent: menu);
        _playAgainButton = Make("Play again", parent: menu);
        _playAgainButton.SetActive(false);
        Make("Parchment").AddComponent<Parchment>();

        _cameraController.Actor = _bottle.transform;
        _cameraController.Canvas = canvas;
        _cameraController.Hud = hud;
        _cameraController.UI = ui;
        var animations = _bottle.AddComponent<BottleAnimations>();
        animations.Results = results;
        animations.HUD = hud;
        animations.Menu = menu;
        var tap = _bottle.AddComponent<TapMechanix>();
        tap.Wave = Prefab("Wave");
        tap.Wind = Prefab("Wind");
        tap.CoolDownElement1 = Bar("CoolDown1", hud);
        tap.CoolDownElement2 = Bar("CoolDown2", hud);
        tap.Menu = menu;
        tap.HUD = hud;
        tap.Results = results;

        var shark = Make("shark", new Vector3(16, 0, -4), "Enemy");
        shark.AddComponent<AudioSource>();
        Route(shark, 2, new Vector3(16, 0, -4), new Vector3(13, 0, -4), new Vector3(13, 0, -5.5F), new Vector3(16, 0, -5.5F));
        var secondShark = Make("shark (1)", new Vector3(5, 0, 6), "Enemy");
        secondShark.AddComponent<AudioSource>();
        secondShark.AddComponent<SharkBehaviour>();
        Route(Make("ship", new Vector3(0, 0, 10)), 2, new Vector3(10, 0, 10), new Vector3(10, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 10));
        var wood = Make("woodenpiece", new Vector3(5, 0, -8));
        wood.AddComponent<WoodBehaviour>();
        Route(wood, 0.5F, new Vector3(8, 0, -8), new Vector3(5, 0, -8));
        Make("Hawaii", new Vector3(-21, 0, 3.3F), "Hawaii");

        // SetActive sends OnEnable only on a change from inactive, so new objects never got it;
        // the ones hidden here get it only from their own SetActive(true).
        foreach (var o in GameObject.scene.Where(o => o.activeInHierarchy)) { o.SendMessage("OnEnable"); }
    }

    /// <summary>
    /// The GameObject constructor adds the object to the scene, so creation order is run and print
    /// order.
    /// </summary>
    static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        if (parent != null) { o.transform.SetParent(parent.transform); }
        return o;
    }

    /// <summary>
    /// Removed from the scene so it never runs or prints; Instantiate clones it, and Frame sends
    /// KillItWithFire to clones with a HelperController once they are a second old.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = Make(name);
        prefab.AddComponent<HelperController>();
        GameObject.scene.Remove(prefab);
        return prefab;
    }

    /// <summary>
    /// Run prints this RectTransform's sizeDelta and the Image's color; the object's transform
    /// property stays the plain Transform.
    /// </summary>
    static RectTransform Bar(string name, GameObject hud)
    {
        var bar = Make(name, parent: hud);
        bar.AddComponent<Image>();
        return bar.AddComponent<RectTransform>();
    }

    static void Route(GameObject o, float speed, params Vector3[] route)
    {
        var controller = o.AddComponent<RouteController>();
        controller.Speed = speed;
        controller.Route = route;
    }

    /// <summary>
    /// Play, left, right and minus run one frame; an empty or unknown line runs none and only lists
    /// the state.
    /// </summary>
    public string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            case "play":
                if (_playButton.activeInHierarchy || _playAgainButton.activeInHierarchy) { _cameraController.StartGame(); }
                break;
            case "left":
            case "right":
                // A missing number throws IndexOutOfRangeException; a word that is not a number
                // throws FormatException.
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                Input.mouseButtonDown = words[0] == "left" ? 0 : 1;
                break;
            case "minus":
                Input.keyDown = KeyCode.Minus;
                break;
            case "wait":
                // Rounded to whole frames: wait 4.9 gives 245; a negative time runs none.
                frames = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime);
                break;
            default:
                frames = 0;
                break;
        }
        for (; frames > 0; frames--)
        {
            Frame();
            // Cleared after the first frame, so scripts see a press in exactly one frame.
            Input.mouseButtonDown = -1;
            Input.keyDown = KeyCode.None;
        }
        return string.Join(Environment.NewLine, GameObject.scene.Where(o => o.activeInHierarchy).Select(o =>
            $"{o.name} {o.transform.position} {o.transform.eulerAngles}"
            + (o.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "")
            + (o.GetComponent<RectTransform>() is RectTransform bar ? $" {bar.sizeDelta} {bar.GetComponent<Image>().color}" : "")));
    }

    void Frame()
    {
        // ToList copies the list, as scripts may add or remove objects during the loop; Where
        // still checks each object when reached, so one hidden earlier this frame is skipped.
        foreach (var o in GameObject.scene.ToList().Where(o => o.activeInHierarchy))
        {
            // Start comes right before the first Update, and the age starts there.
            if (!_ages.ContainsKey(o)) { _ages[o] = 0; o.SendMessage("Start"); }
            o.SendMessage("Update");
            // The age reaches 1 after about 50 frames; KillItWithFire then repeats each frame
            // while the clone remains.
            _ages[o] += Time.deltaTime;
            // The event at the end of a Wave's or a Wind's 1-second animation.
            if (_ages[o] >= 1 && o.GetComponent<HelperController>() != null) { o.SendMessage("KillItWithFire"); }
        }
        if (!_bottle.activeSelf) { return; }
        // A velocity of (-1, 0, 0) moves the bottle 0.02 a frame.
        _bottle.transform.position = _bottle.transform.position + _bottle.GetComponent<Rigidbody>().velocity * Time.deltaTime;
        // Only the first close Enemy or Hawaii object, in scene order, counts; it is reported
        // again every frame it stays within one unit.
        var hit = GameObject.scene.FirstOrDefault(o => o.activeInHierarchy && (o.tag == "Enemy" || o.tag == "Hawaii")
            && Vector3.Distance(o.transform.position, _bottle.transform.position) < 1);
        if (hit != null) { _bottle.SendMessage("OnCollisionEnter", new Collision { gameObject = hit }); }
    }

    public static void Main()
    {
        var game = new Game();
        for (string line; (line = Console.ReadLine()) != null;) { Console.WriteLine(game.Run(line)); }
    }
}
