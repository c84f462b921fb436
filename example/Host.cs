/*
 * Drives the game from typed commands instead of a player. The constructor builds and loads the
 * scene once. Run splits each line into a command, an object name and a remainder, finds UI
 * controls or colliders by object name, and feeds them input, physics messages or device events.
 * Engine.Frame advances the game: most commands end with one shared frame, swipe, tap and wait
 * step their own frames, and show and unknown commands step none. Physics.SetHit is set just
 * before a touch frame and cleared after it, so only that frame sees the chosen collider as hit.
 */
using System;
using System.Globalization;
using System.Text;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads MainScene, raises sceneLoaded, then turns each typed command into the
/// input, physics messages or device events of one or more frames.
/// </summary>
public class Host
{
    /// <summary>
    /// Screen height in pixels where every touch starts; a swipe drags from here up or down to its
    /// target y.
    /// </summary>
    const int BallStartY = 200;

    /// <summary>
    /// Root returned by MainScene.Load; Find, Show and the pause/resume command all search beneath
    /// it.
    /// </summary>
    readonly GameObject root;

    public Host()
    {
        // Order matters: build and activate the scene, then raise sceneLoaded, then run one frame
        // so the game has updated once before the first command is read.
        root = MainScene.Load();
        SceneManager.RaiseSceneLoaded();
        Engine.Frame();
    }

    public bool Quit
    {
        // Program's loop stops reading commands as soon as this turns true.
        get { return Application.isQuitting; }
    }

    public void Run(string line)
    {
        // Splits into at most three pieces, and the third keeps its spaces: "type PlayerOneName
        // Ann Lee" gives name "PlayerOneName" and rest "Ann Lee". A blank line returns before any
        // frame.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // name is null when only the command is given, and rest is empty when no third piece
        // exists.
        string name = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : "";
        switch (words[0])
        {
            case "click":
                Button button = Find<Button>(name);
                // A button that is found but not interactable gets the same "no button" message
                // and no click, though the shared frame still runs.
                if (button != null && button.interactable)
                {
                    button.onClick.Invoke();
                }
                else
                {
                    Console.WriteLine("no button " + name);
                }
                break;
            case "type":
                InputField field = Find<InputField>(name);
                if (field != null && !field.readOnly && field.interactable)
                {
                    // Sets the text directly to the whole remainder, spaces included.
                    field.text = rest;
                }
                else
                {
                    Console.WriteLine("no input field " + name);
                }
                break;
            case "slide":
                Slider slider = Find<Slider>(name);
                if (slider != null)
                {
                    // Uses invariant culture, so "0.5" parses the same on any locale; a
                    // non-numeric value throws.
                    slider.value = float.Parse(rest, CultureInfo.InvariantCulture);
                }
                else
                {
                    Console.WriteLine("no slider " + name);
                }
                break;
            case "toggle":
                Toggle toggle = Find<Toggle>(name);
                if (toggle != null)
                {
                    // Only the exact word "on" switches the toggle on; anything else, including
                    // nothing, switches it off.
                    toggle.isOn = rest == "on";
                }
                else
                {
                    Console.WriteLine("no toggle " + name);
                }
                break;
            case "swipe":
                // Returns instead of breaking, because Swipe already steps its own frames, ending
                // with the launch frame.
                Swipe(name, int.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "tap":
                // With no name the tap hits nothing. The touch begins and ends at the start
                // height, one frame each, so a tap takes two frames.
                Physics.SetHit(name == null ? null : Find<Collider>(name));
                Finger(BallStartY, 0, TouchPhase.Began);
                Finger(BallStartY, 0, TouchPhase.Ended);
                Physics.SetHit(null);
                return;
            case "key":
                // TryParse also accepts numeric strings such as "9999"; IsDefined rejects any
                // value that names no KeyCode.
                if (!Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(key))
                {
                    Console.WriteLine("no key " + name);
                    break;
                }
                // The key is down for exactly one frame. The shared frame after the switch is the
                // first one with the key up.
                Input.SetKeyDown(key);
                Engine.Frame();
                Input.SetKeyUp(key);
                break;
            case "enter":
            case "stay":
            case "hit":
                Contact(words[0], name, rest);
                break;
            case "push":
                // Substring(5) drops "push ", so the fields keep their inner spaces. For example,
                // "push Hi|Body text" delivers "Hi", "Body text" and an empty third field.
                string[] parts = line.Trim().Substring(5).Split('|');
                FirebaseMessaging.Deliver(parts[0], parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "");
                break;
            case "pause":
            case "resume":
                // Sends true for pause and false for resume to the object of every Transform that
                // GetComponentsInChildren returns under the root.
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    t.gameObject.SendMessage("OnApplicationPause", words[0] == "pause");
                }
                break;
            case "wait":
                // Reads seconds from the second word and converts them at 30 frames per second,
                // rounded: "wait 1.5" runs 45 frames and "wait 0.01" runs none.
                int frames = (int)Math.Round(double.Parse(name, CultureInfo.InvariantCulture) * 30);
                for (int i = 0; i < frames; i++)
                {
                    Engine.Frame();
                }
                return;
            case "show":
                Console.Write(Show());
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        // This one frame after each break case lets scripts react to what the command changed.
        Engine.Frame();
    }

    /// <summary>
    /// Touches the ball, drags the finger up to height y and releases it aiming at the hoop; one
    /// more frame lets FixedUpdate launch the ball.
    /// </summary>
    void Swipe(string ball, int y)
    {
        // The ball's collider counts as hit only during the Began frame, so the touch starts on
        // the ball.
        Physics.SetHit(Find<Collider>(ball));
        Finger(BallStartY, 0, TouchPhase.Began);
        Physics.SetHit(null);
        const int steps = 5;
        int from = BallStartY;
        // Multiplying before dividing makes the last step land on y exactly. With y = 700 the
        // finger moves to 300, 400, 500, 600 and 700, each with delta 100. With y = 230 it moves
        // to 206, 212, 218, 224 and 230.
        for (int i = 1; i <= steps; i++)
        {
            int to = BallStartY + (y - BallStartY) * i / steps;
            Finger(to, to - from, TouchPhase.Moved);
            from = to;
        }
        Physics.SetHit(Find<Collider>("Target"));
        Finger(y, 0, TouchPhase.Ended);
        Physics.SetHit(null);
        // A swipe takes eight frames in all: Began, five Moved, Ended, and this one.
        Engine.Frame();
    }

    /// <summary>
    /// Sets a single touch on finger 0 at the horizontal centre of the screen and runs one frame
    /// with it; the deltaTime of 1/30 matches the 30 frames per second that wait assumes.
    /// </summary>
    void Finger(int y, int deltaY, TouchPhase phase)
    {
        Touch touch = new Touch();
        touch.fingerId = 0;
        touch.position = new Vector2(Screen.width / 2f, y);
        touch.deltaPosition = new Vector2(0f, deltaY);
        touch.deltaTime = 1f / 30f;
        touch.phase = phase;
        Input.SetTouches(touch);
        Engine.Frame();
    }

    /// <summary>
    /// Delivers a contact to both objects, each with the other's collider (or collision).
    /// </summary>
    void Contact(string kind, string a, string rest)
    {
        // rest holds the second object's name and, for hit, an optional speed.
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Collider first = Find<Collider>(a);
        Collider second = args.Length > 0 ? Find<Collider>(args[0]) : null;
        if (first == null || second == null)
        {
            // When the first collider is found but the second is not, the message names the whole
            // remainder, speed included.
            Console.WriteLine("no collider " + (first == null ? a : rest));
            return;
        }
        if (kind == "hit")
        {
            // Speed defaults to 5, and each side gets it with the opposite sign. So "hit Ball1 Rim
            // 3" sends Ball1 a Collision with Rim and (0,0,3), and sends Rim a Collision with
            // Ball1 and (0,0,-3).
            float speed = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 5f;
            first.gameObject.SendMessage("OnCollisionEnter", new Collision(second, new Vector3(0f, 0f, speed)));
            second.gameObject.SendMessage("OnCollisionEnter", new Collision(first, new Vector3(0f, 0f, -speed)));
        }
        else
        {
            // "stay" sends OnTriggerStay just once per command, not once per frame.
            string message = kind == "enter" ? "OnTriggerEnter" : "OnTriggerStay";
            first.gameObject.SendMessage(message, second);
            second.gameObject.SendMessage(message, first);
        }
    }

    /// <summary>
    /// The last active component of that type on an object of that name: later objects lie on top.
    /// </summary>
    public T Find<T>(string name) where T : Component
    {
        // Each match overwrites the last, so the final one in hierarchy order wins. With two
        // active "Shop" buttons, the one under the later panel is returned. The result is null
        // when nothing matches, which each caller reports.
        T found = null;
        foreach (T component in root.GetComponentsInChildren<T>())
        {
            if (component.gameObject.name == name)
            {
                found = component;
            }
        }
        return found;
    }

    /// <summary>
    /// A plain mark (check, coin, trophy, power guide): nothing but a blank image, if that.
    /// </summary>
    static bool IsMark(GameObject go)
    {
        Image image = go.GetComponent<Image>();
        // The count includes the object's own Transform: 1 means a bare object, 2 a Transform plus
        // a sprite-less Image. Show calls this only on childless objects, so the count covers just
        // this object; a Text object (Transform plus Text) is not a mark.
        return go.GetComponentsInChildren<Component>().Length == (image != null && image.sprite == null ? 2 : 1);
    }

    /// <summary>
    /// The screen: each active panel with its texts, fields, sliders, toggles, buttons and marks, then
    /// the 3D boards.
    /// </summary>
    public string Show()
    {
        StringBuilder screen = new StringBuilder();
        // The canvas must stay a direct child of the root named "Canvas"; its children are walked
        // in creation order.
        Transform canvas = root.transform.Find("Canvas");
        for (int i = 0; i < canvas.childCount; i++)
        {
            GameObject panel = canvas.GetChild(i).gameObject;
            if (!panel.activeSelf)
            {
                continue;
            }
            screen.AppendLine("[" + panel.name + "]");
            // Buttons are gathered here and printed as one line after the panel's other items.
            StringBuilder buttons = new StringBuilder();
            foreach (Component c in panel.GetComponentsInChildren<Component>())
            {
                string item = c.gameObject.name;
                if (c is Text)
                {
                    // Line breaks become " / " so each text stays on one output line.
                    screen.AppendLine("  " + item + ": " + ((Text)c).text.Replace("\r\n", " / "));
                }
                else if (c is InputField)
                {
                    InputField field = (InputField)c;
                    screen.AppendLine("  " + item + ": [" + field.text + "]" + (field.readOnly ? " (read-only)" : ""));
                }
                else if (c is Slider)
                {
                    screen.AppendLine("  " + item + ": " + ((Slider)c).value.ToString(CultureInfo.InvariantCulture));
                }
                else if (c is Toggle)
                {
                    screen.AppendLine("  " + item + ": " + (((Toggle)c).isOn ? "on" : "off"));
                }
                else if (c is Button)
                {
                    Button button = (Button)c;
                    // Each button prints as <Name:sprite (off) (pulsing)>, with each part shown
                    // only when it applies.
                    string sprite = button.image != null && button.image.sprite != null ? ":" + button.image.sprite.name : "";
                    Animator pulse = button.GetComponent<Animator>();
                    string state = (button.interactable ? "" : " (off)") + (pulse != null && pulse.enabled ? " (pulsing)" : "");
                    buttons.Append(" <" + item + sprite + state + ">");
                }
                else if (c is Image && ((Image)c).sprite != null && c.GetComponent<Button>() == null)
                {
                    // Images that sit on a button object are left to that button's entry.
                    screen.AppendLine("  " + item + ": " + ((Image)c).sprite.name);
                }
                else if (c is Transform && c.transform.childCount == 0 && IsMark(c.gameObject))
                {
                    // Marks print only their name in parentheses, for example "(BallCheck)".
                    screen.AppendLine("  (" + item + ")");
                }
            }
            if (buttons.Length > 0)
            {
                screen.AppendLine(" " + buttons);
            }
        }
        screen.AppendLine("[Boards]");
        // Lists every TextMesh under the root, not only the court boards, so the scoreboard
        // displays and the newspaper name appear too.
        foreach (TextMesh board in root.GetComponentsInChildren<TextMesh>())
        {
            screen.AppendLine("  " + board.gameObject.name + ": " + board.text);
        }
        return screen.ToString();
    }
}
