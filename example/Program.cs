/*
 * Reads commands from standard input, one a line, and turns each into an engine call: load a scene
 * by name, tap a screen point, call a component's method as a button would, run frames for some
 * seconds, or print the object tree. Main registers the scenes, opens build index 0 (Title, the
 * first one added) and loops until input ends. Run catches whatever a command throws and prints
 * it, so one bad line never ends the loop.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: registers the scenes, starts on scene 0 and passes on the player's commands
/// from standard input, a line each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Fixes parsing and printing to a dot decimal point, so "tap 960.5 540" parses and F
        // prints alike whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        // At most three parts, so the last one keeps its spaces: "press A.B x y" gives press, A.B
        // and "x y". A blank line trims to one empty word, which the empty case takes.
        string[] words = line.Trim().Split(' ', 3);
        try
        {
            switch (words[0])
            {
                case "scene":
                    Engine.Load(words[1]);
                    break;
                case "tap":
                    // Screen pixels with button 0; Tap sets the mouse state and runs exactly one
                    // frame.
                    Engine.Tap(0, float.Parse(words[1]), float.Parse(words[2]));
                    break;
                case "rtap":
                    // Uses the position left by the last tap, since rtap takes no coordinates.
                    Engine.Tap(1, Input.mousePosition.x, Input.mousePosition.y);
                    break;
                case "press":
                    Press(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "wait":
                    Engine.Run(float.Parse(words[1]));
                    break;
                case "show":
                    Show();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // A missing word gives IndexOutOfRangeException and a bad number FormatException;
            // either prints as one line.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    // Calls a public method of the scene's component as a UI button does; a coroutine is started on it.
    static void Press(string target, string argument)
    {
        // The target reads Type.Method: the part before the dot names a component's class, the
        // part after a public method of it.
        string[] names = target.Split('.');
        // Searches every object, active or not; with no match First throws, and Run prints that.
        Component component = Engine.objects.SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == names[0]);
        MethodInfo method = component.GetType().GetMethod(names[1]);
        // Every parameter is filled from the one argument: a GameObject parameter gets the object
        // of that name, any other gets the argument converted to its type.
        object[] arguments = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? Engine.objects.First(o => o.name == argument) : Convert.ChangeType(argument, p.ParameterType)).ToArray();
        // DoNotWrapExceptions lets the method's own exception reach Run unwrapped, so its own type
        // and message are printed.
        IEnumerator routine = method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null) as IEnumerator;
        if (routine != null)
        {
            ((MonoBehaviour)component).StartCoroutine(routine);
        }
    }

    // A line an object, each under its parent.
    static void Show(Transform parent = null, string indent = "")
    {
        // ToArray takes a snapshot of the matches; the first call, with parent null, lists the
        // root objects, and each level down indents two more spaces.
        foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == parent).ToArray())
        {
            string line = indent + o.name + (o.activeSelf ? "" : " inactive") + " " + o.transform.position + " scale " + o.transform.localScale;
            foreach (Component component in o.GetComponents<Component>())
            {
                string shown = Describe(component);
                if (shown != null)
                {
                    line += " | " + shown;
                }
            }
            Console.WriteLine(line);
            Show(o.transform, indent + "  ");
        }
    }

    /// <summary>
    /// Component types not listed here, Transform among them, give null and are left out of the
    /// line.
    /// </summary>
    static string Describe(Component component)
    {
        switch (component)
        {
            case Text text:
                return "Text \"" + text.text + "\"" + (text.enabled ? "" : " off");
            case Button button:
                return "Button " + (button.interactable ? "on" : "off");
            case Image image:
                return "Image " + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color;
            case Slider slider:
                return "Slider " + F(slider.value) + " of " + F(slider.maxValue);
            case ParticleSystem particles:
                return "ParticleSystem " + (particles.isStopped ? "stopped " : "playing ") + particles.main.startColor;
            case Animator animator:
                return "Animator speed " + F(animator.speed);
            case CameraFilterPack_Drawing_Paper3 paper:
                return "Paper " + (paper.enabled ? "on " : "off ") + F(paper.Pencil_Correction) + " / " + F(paper.Fade_With_Original) + " / " + F(paper.Corner_Lose);
            case Rigidbody2D body:
                return "Rigidbody2D angularVelocity " + F(body.angularVelocity) + " angularDrag " + F(body.angularDrag);
            case Collider collider:
                return "Collider " + (collider.enabled ? "on" : "off");
            case MeleeWeaponTrail trail:
                return "MeleeWeaponTrail lifeTime " + F(trail._lifeTime) + " " + trail._colors[0];
            case Player player:
                return "Player " + (player.muteki ? "muteki" : "normal");
            default:
                return null;
        }
    }

    /// <summary>
    /// Up to two decimals with trailing zeros dropped: 0.5 gives 0.5, 1/3 gives 0.33, 100 gives
    /// 100.
    /// </summary>
    static string F(float value)
    {
        return value.ToString("0.##");
    }
}
