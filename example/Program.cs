// The start: builds the scene, then runs frames and delivers input, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at start and again after every rejected or unknown command, so the accepted
    /// forms stay in view.
    /// </summary>
    const string Usage = "commands: wait SECONDS | click OBJECT METHOD [ARG] | key A|D down|up | mouse X Y down|move|up | tilt X Y Z | type OBJECT TEXT | show [PREFIX]";

    public static void Main()
    {
        PulsatorScene.Build();
        Host.Frame();
        Console.WriteLine("Pulsator started. " + Usage);
        string line;
        // The loop ends when ReadLine returns null at end of input, so a piped file of commands
        // runs in order and then exits.
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops the empty words that repeated spaces would give; a blank
            // line yields no words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // FormatException comes from Number or Down, IndexOutOfRangeException from too few
            // words after a command, and ArgumentException from Object, Click, Type or an unknown
            // key name in Enum.Parse. Any other exception is not caught and leaves the loop.
            try
            {
                Command(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad or missing argument: " + line + " (" + Usage + ")");
            }
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same under any system locale; a word such as
        // "abc" throws FormatException.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // Input commands run 0.1 s of frames afterwards, as a person's touch lasts a moment.
    static void Command(string[] words)
    {
        // Only the input commands break out of the switch into the 0.1 s run below. wait runs
        // exactly its own seconds, while show and unknown commands return at once and advance no
        // frames.
        switch (words[0])
        {
            case "wait":
                Host.Run(Number(words[1]));
                return;
            case "click":
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "key":
                // Uppercasing lets "key a down" parse as KeyCode.A; an unknown name throws
                // ArgumentException.
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1].ToUpperInvariant()), Down(words[2]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                // "move" keeps the button held, so a drag is mouse X Y down, then moves, then up;
                // any other word throws through Down.
                Input.mouseButton = words[3] == "move" || Down(words[3]);
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "type":
                // Words after the object name are rejoined with single spaces, so "type F  a  b"
                // sets "a b".
                Type(words[1], string.Join(" ", words.Skip(2)));
                break;
            case "show":
                Show(words.Length > 1 ? words[1] : "");
                return;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (" + Usage + ")");
                return;
        }
        Host.Run(0.1f);
    }

    static bool Down(string word)
    {
        // Exact, case-sensitive match: "Down" throws FormatException, which Main reports.
        if (word != "down" && word != "up")
        {
            throw new FormatException();
        }
        return word == "down";
    }

    static GameObject Object(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return go;
    }

    // A tap on a button: the public method of the component on that object.
    static void Click(string objectName, string methodName, string arg)
    {
        GameObject go = Object(objectName);
        // Components are searched in order, and the first public method with that name is invoked:
        // one taking one parameter when an argument was given, none otherwise. For example, "click
        // Overlord PlayButton" calls SCR_Overlord.PlayButton().
        foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (method != null)
            {
                // Convert.ChangeType turns the word into the parameter's type, so "3" becomes 3
                // for an int parameter.
                object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                method.Invoke(behaviour, args);
                return;
            }
        }
        throw new ArgumentException("no method " + methodName + " on " + objectName);
    }

    // Typing replaces the field's text, each character going through the field's validator.
    static void Type(string objectName, string text)
    {
        InputField field = Object(objectName).GetComponent<InputField>();
        if (field == null)
        {
            throw new ArgumentException("no input field on " + objectName);
        }
        field.text = "";
        foreach (char c in text)
        {
            // The validator gets the text so far and its length as the insert index, and a '\0'
            // result rejects the character; a validator refusing spaces turns "a b" into "ab".
            char added = field.onValidateInput == null ? c : field.onValidateInput(field.text, field.text.Length, c);
            if (added != '\0')
            {
                field.text += added;
            }
        }
    }

    // The screen as text: active texts, enabled sprites and images, input fields, playing audio, analytics events.
    static void Show(string prefix)
    {
        // StartsWith("") is true, so an empty prefix lists every active object; one object can
        // print several lines, one per component kind it has.
        foreach (GameObject go in Host.objects.Where(g => g.activeInHierarchy && g.name.StartsWith(prefix)))
        {
            Text text = go.GetComponent<Text>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Image image = go.GetComponent<Image>();
            InputField field = go.GetComponent<InputField>();
            AudioSource audio = go.GetComponent<AudioSource>();
            if (text != null && text.enabled)
            {
                Console.WriteLine("text   " + go.name + ": \"" + text.text + "\" " + text.color);
            }
            if (sprite != null && sprite.enabled)
            {
                Console.WriteLine("sprite " + go.name + " at " + go.transform.position + " " + sprite.color);
            }
            if (image != null && image.enabled)
            {
                Console.WriteLine("image  " + go.name + " " + (image.sprite == null ? "-" : image.sprite.name) + " " + image.color + " fill " + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
            }
            // Input fields print whether or not the component is enabled, unlike the other kinds.
            if (field != null)
            {
                Console.WriteLine("input  " + go.name + ": \"" + field.text + "\"");
            }
            if (audio != null && audio.isPlaying)
            {
                Console.WriteLine("audio  " + go.name + ": " + audio.clip.name + " volume " + audio.volume.ToString("F2", CultureInfo.InvariantCulture) + (AudioListener.volume == 0 ? " (muted)" : ""));
            }
        }
        // Analytics events belong to no object, so they are listed only for an empty prefix or
        // exactly "event".
        if (prefix == "" || prefix == "event")
        {
            foreach (var e in Analytics.events)
            {
                Console.WriteLine("event  " + e.Key + " " + string.Join(", ", e.Value.Select(p => p.Key + "=" + p.Value)));
            }
        }
    }
}
