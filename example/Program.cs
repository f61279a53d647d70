// The start: plays the Unity host's part. It registers the scenes, loads scene 0 and runs frames
// while it reads commands, one a line, from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Points PlayerPrefs at the file named by the first argument, or playerprefs.txt, registers the
// scene builders and loads scene 0, which builds at once because no frame is running yet. Input
// lines are then dispatched on their first word: wait and click run frames, hold and release only
// change key state for the next frame, and show prints the scene.
PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "playerprefs.txt");
Scenes.Register();
SceneManager.LoadScene(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (word.FirstOrDefault())
        {
            // A blank line splits into no words, so FirstOrDefault gives null and the line is
            // skipped like a # line.
            case null:
            case var c when c.StartsWith("#"):
                break;
            // Whole frames of 1/60 s: wait 0.5 runs 30, wait 0.01 rounds 0.6 up to 1, and zero or
            // less runs none.
            case "wait" when word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.RunFrame();
                break;
            case "hold" when word.Length == 2 && Enum.TryParse(word[1], out KeyCode key):
                Input.Hold(key);
                break;
            case "release" when word.Length == 2 && Enum.TryParse(word[1], out KeyCode key):
                Input.Release(key);
                break;
            // && binds tighter than ||, so this takes three words, or four ending in an int, and
            // int.Parse below cannot fail; click A B 2 passes 2 as the one argument.
            case "click" when word.Length == 3 || word.Length == 4 && int.TryParse(word[3], out _):
                Click(word[1], word[2], word.Skip(3).Select(int.Parse).Cast<object>().ToArray());
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
    catch (Exception e)
    {
        // Errors from a command, or from game code inside a frame, are printed and reading goes
        // on; a failing wait skips its remaining frames.
        Console.WriteLine("error: " + e.Message);
    }
}

// What a UI button does: the named active object's behaviour runs the public method in a frame.
static void Click(string objectName, string methodName, object[] number)
{
    GameObject target = GameObject.Find(objectName);
    // Takes the first behaviour whose public instance method of that name has as many parameters
    // as numbers were given; Find only sees active objects, so an inactive or missing one gives
    // null.
    var call = target?.GetComponents<MonoBehaviour>()
        .Select(b => (b, m: b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance)))
        .FirstOrDefault(c => c.m != null && c.m.GetParameters().Length == number.Length);
    if (target == null) Console.WriteLine("no active object named " + objectName);
    else if (call?.m == null) Console.WriteLine(objectName + " has no button method " + methodName);
    else Engine.RunFrame(() => call.Value.m.Invoke(call.Value.b, BindingFlags.DoNotWrapExceptions, null, number, null));
}

static void Show()
{
    Console.WriteLine("scene " + SceneManager.sceneName);
    foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
    {
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        // Only objects with a Text, an Image or a 2D collider are listed, roots first; alpha and
        // fill appear only below 1.
        if (text == null && image == null && g.GetComponent<Collider2D>() == null) continue;
        string shown = "  " + g.name;
        if (text != null) shown += " \"" + text.text + "\"";
        if (image != null)
        {
            shown += " " + (image.sprite == null ? "-" : image.sprite.name);
            if (image.color.a < 1) shown += " alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture);
            if (image.fillAmount < 1) shown += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            if (!image.enabled) shown += " off";
        }
        if (g.GetComponent<Collider2D>() != null) shown += " " + g.transform.position;
        Console.WriteLine(shown);
    }
}
