// Stand-in for the Unity player: loads the scenes, runs the frames, turns typed commands into taps, drags
// and keys, and prints what is on screen as text (the renderer's stand-in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from typed commands and reports the result as text. The constructor configures
/// the engine, registers the built scenes, loads Loader and runs one settle period. Do lists the
/// screen, runs one command through Run, lists the screen again, and returns the command's answer,
/// the lines that disappeared (-) and appeared (+), and whatever new entries reached the URL,
/// sound, ad, analytics and error logs. Screen and Describe walk the active hierarchy to build one
/// indented line per object of interest, and Find walks the same hierarchy to pick a command's
/// target by name. The seen counters persist between calls so each log entry is printed once.
/// </summary>
public class GamePlayer
{
    /// <summary>
    /// Seconds of game time run after startup and after most commands, so the effects of a command
    /// are reached before the after-listing is taken.
    /// </summary>
    const float settle = 1f;
    /// <summary>
    /// How many entries of each log have already been printed; News reads from these positions and
    /// moves them to the logs' current lengths.
    /// </summary>
    int seenUrls, seenSounds, seenErrors, seenAds, seenDesign, seenMixpanel, seenAppsFlyer;

    public GamePlayer(string dataPath, int width = 1080, int height = 1920, SystemLanguage language = SystemLanguage.English)
    {
        // The data path, screen size and language are set before LoadFirstScene, so the first
        // scene's scripts start with these values.
        Engine.Reset();
        Directory.CreateDirectory(dataPath);
        Engine.DataPath = dataPath;
        Engine.ScreenWidth = width;
        Engine.ScreenHeight = height;
        Engine.Language = language;
        Scenes.Register();
        Engine.LoadFirstScene("Loader");
        Engine.Run(settle);
    }

    public string Do(string line)
    {
        // Splitting drops empty entries, so extra spaces don't matter: "  click   Play " gives
        // ["click", "Play"].
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        // The rest of the words are rejoined with single spaces, so names with spaces work: "click
        // New Game" gives "New Game". A name containing a double space can't be matched.
        string argument = string.Join(" ", words.Skip(1));
        // show only lists; it runs no frames and leaves the seen counters alone, so pending log
        // entries are printed after the next command instead.
        if (words[0] == "show")
        {
            return Show(words.Length > 1 ? argument : null);
        }
        List<string> before = Screen(null);
        string answer = Run(words[0], argument, words);
        StringBuilder output = new StringBuilder();
        if (answer != null)
        {
            output.AppendLine(answer);
        }
        List<string> after = Screen(null);
        // Minus works as a multiset difference, so a changed line appears as a pair: a score going
        // from 0 to 10 prints "- Score "0" @0,250" and then "+ Score "10" @0,250".
        foreach (string removed in Minus(before, after))
        {
            output.AppendLine("- " + removed);
        }
        foreach (string added in Minus(after, before))
        {
            output.AppendLine("+ " + added);
        }
        output.Append(News());
        return output.ToString();
    }

    /// <summary>
    /// Returns a message for a failed or unknown command and null otherwise. Most commands end with
    /// one settle run; wait, pause, skip, installed and quit return early without it.
    /// </summary>
    string Run(string command, string argument, string[] words)
    {
        switch (command)
        {
            case "click":
                // Only a visible object with an enabled Button qualifies; if several share the
                // name, the first in depth-first order from the roots wins.
                GameObject button = Find(argument, go => go.GetComponent<Button>() != null && go.GetComponent<Button>().enabled && Visible(go));
                if (button == null)
                {
                    return "no button " + argument;
                }
                button.GetComponent<Button>().onClick.Invoke();
                break;
            case "tap":
                GameObject target = Find(argument, go => go.GetComponent<Collider2D>() != null && go.GetComponent<Collider2D>().enabled);
                // If OnMouseDown can't be delivered, OnMouseUp is not sent either and no frames
                // run.
                if (target == null || !Engine.SendMouse(target, "OnMouseDown"))
                {
                    return "nothing to tap: " + argument;
                }
                Engine.SendMouse(target, "OnMouseUp");
                break;
            case "drag":
                // Drag takes single words, not the joined argument, so piece and hexagon names
                // can't contain spaces.
                string error = Drag(words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : "");
                if (error != null)
                {
                    return error;
                }
                break;
            case "back":
                Engine.KeyDown(KeyCode.Escape);
                break;
            case "wait":
                float seconds;
                // Invariant culture, so "0.5" parses whatever the machine's locale; unparsable
                // text falls through to the usage message.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    goto default;
                }
                // wait runs exactly the given time and no extra settle period.
                Engine.Run(seconds);
                return null;
            case "push":
                OneSignal.OpenNotification(new Dictionary<string, object> { { "gift", argument } });
                break;
            case "pause":
                // No frames run after pause; resume runs the settle period.
                Engine.ApplicationPause(true);
                return null;
            case "resume":
                Engine.ApplicationPause(false);
                break;
            case "skip":
                // Only sets a flag that the ad side reads when the next video plays.
                MoPub.CloseNextVideoEarly = true;
                return null;
            case "installed":
                Engine.InstalledPackages.Add(argument);
                return null;
            case "quit":
                Engine.ApplicationQuit();
                return null;
            default:
                return "commands: click NAME, tap NAME, drag PIECE HEXAGON, back, wait SECONDS, push DIAMONDS, skip, pause, resume, installed PACKAGE, show [NAME], quit";
        }
        Engine.Run(settle);
        return null;
    }

    // Mouse down on the piece, move it so that it stands on the hexagon, let physics see it, mouse up.
    string Drag(string pieceName, string hexagonName)
    {
        // The piece and hexagon are found by name among objects carrying the Piece and Hexagon
        // scripts.
        GameObject piece = Find(pieceName, go => go.GetComponent<Piece>() != null);
        GameObject hexagon = Find(hexagonName, go => go.GetComponent<Hexagon>() != null);
        if (piece == null || hexagon == null)
        {
            return "no piece " + pieceName + " or hexagon " + hexagonName;
        }
        // The mouse handlers live on the PieceObject child, not on the Piece root that Find
        // returned.
        PieceObject held = piece.GetComponentInChildren<PieceObject>();
        if (held == null || !Engine.SendMouse(held.gameObject, "OnMouseDown"))
        {
            return pieceName + " can't be picked up now";
        }
        GameObject pieceObject = held.gameObject;
        // The PieceObject's offset from its Piece is subtracted from the hexagon's position:
        // hexagon at (100,200) with PieceObject at (10,-5) from the Piece gives (90,205).
        Vector3 target = hexagon.transform.position - (pieceObject.transform.position - piece.transform.position);
        // The mouse is set 44 world units below that point, at the PieceObject's own depth, and
        // converted to screen pixels through the main camera before OnMouseDrag reads it.
        Engine.MousePosition = UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(target.x, target.y - 44f, pieceObject.transform.position.z));
        Engine.SendMouse(pieceObject, "OnMouseDrag");
        Engine.PhysicsStep();
        Engine.SendMouse(pieceObject, "OnMouseUp");
        return null;
    }

    public string Show(string name)
    {
        // The active scene's name in brackets, then the listing; a name limits it to the objects
        // of that name and everything under them.
        return "[" + Engine.ActiveScene + "]" + Environment.NewLine + string.Join(Environment.NewLine, Screen(name)) + Environment.NewLine;
    }

    public void Quit()
    {
        Engine.ApplicationQuit();
    }

    // What the screen shows: every active object with its texts, sprite, colour and position.
    List<string> Screen(string name)
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in Engine.Roots())
        {
            // Roots flagged HideAndDontSave are left out of the listing.
            if (root.hideFlags == HideFlags.HideAndDontSave)
            {
                continue;
            }
            Describe(root, 0, lines, name, name == null);
        }
        return lines;
    }

    /// <summary>
    /// An inactive object hides its whole subtree. Once print turns on at a matching name it stays
    /// on for all descendants. Objects without any of the listed components print nothing, but
    /// their children still print, indented by their full depth.
    /// </summary>
    static void Describe(GameObject go, int depth, List<string> lines, string name, bool print)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        print = print || go.name == name;
        if (print && (go.GetComponent<Text>() != null || go.GetComponent<TextMesh>() != null || go.GetComponent<SpriteRenderer>() != null
            || go.GetComponent<Image>() != null || go.GetComponent<Collider2D>() != null || go.GetComponent<Piece>() != null))
        {
            lines.Add(new string(' ', 2 * depth) + Line(go));
        }
        foreach (Transform child in go.transform)
        {
            Describe(child.gameObject, depth + 1, lines, name, print);
        }
    }

    /// <summary>
    /// Builds the line as: name, quoted text with line breaks shown as " | ", font in braces,
    /// TextMesh text, sprite in brackets, colour if not white, state flags, rotation, rounded world
    /// position, and hidden.
    /// </summary>
    static string Line(GameObject go)
    {
        StringBuilder line = new StringBuilder(go.name);
        Text text = go.GetComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(text.text))
        {
            line.Append(" \"" + text.text.Replace("\n", " | ") + "\"");
        }
        if (text != null && text.font != null)
        {
            line.Append(" {" + text.font.name + "}");
        }
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh != null && !string.IsNullOrEmpty(mesh.text))
        {
            line.Append(" \"" + mesh.text + "\"");
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        Image image = go.GetComponent<Image>();
        // A SpriteRenderer's sprite is preferred over an Image's when both exist.
        Sprite shown = sprite != null ? sprite.sprite : image != null ? image.sprite : null;
        if (shown != null)
        {
            line.Append(" [" + shown.name + "]");
        }
        // Text colour wins over sprite and image colour; white is omitted. A colour of (1, 0.5, 0)
        // prints as #FF8000, since 0.5 × 255 = 127.5 rounds to 128.
        Color? colour = text != null ? text.color : sprite != null ? sprite.color : image != null ? image.color : (Color?)null;
        if (colour.HasValue && colour.Value != Color.white)
        {
            Color c = colour.Value;
            line.Append(string.Format(" #{0:X2}{1:X2}{2:X2}", (int)Math.Round(c.r * 255), (int)Math.Round(c.g * 255), (int)Math.Round(c.b * 255)));
        }
        Button button = go.GetComponent<Button>();
        if (button != null && !button.enabled)
        {
            line.Append(" (disabled)");
        }
        Collider2D collider = go.GetComponent<Collider2D>();
        if (collider != null && !collider.enabled)
        {
            line.Append(" (untouchable)");
        }
        // For a PieceObject the animator is read from its parent, where the piece prefab puts it.
        Animator animator = go.GetComponent<PieceObject>() != null ? go.transform.parent.GetComponent<Animator>() : go.GetComponent<Animator>();
        if (animator != null && animator.lastTrigger == "shake")
        {
            line.Append(" (shaking)");
        }
        float turn = go.transform.rotation.eulerAngles.z;
        // eulerAngles.z lies in [0, 360), so an angle of 359.6 rounds to 360 and prints no turn.
        if (Math.Round(turn) % 360 != 0)
        {
            line.Append(string.Format(CultureInfo.InvariantCulture, " turned {0:0}", turn));
        }
        Vector3 p = go.transform.position;
        line.Append(string.Format(CultureInfo.InvariantCulture, " @{0:0},{1:0}", p.x, p.y));
        if (!Visible(go))
        {
            line.Append(" (hidden)");
        }
        return line.ToString();
    }

    /// <summary>
    /// Hidden means a zero x or y scale on the object or any ancestor; click uses this to refuse
    /// such buttons. A very small but nonzero scale still counts as visible.
    /// </summary>
    static bool Visible(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0 || t.localScale.y == 0)
            {
                return false;
            }
        }
        return true;
    }

    // What reached the audio, ad, analytics, URL and log stand-ins since the last command.
    string News()
    {
        StringBuilder news = new StringBuilder();
        // Logs are printed in this fixed order, and the three analytics logs share one prefix.
        seenUrls = Append(news, "url: ", Engine.OpenedUrls, seenUrls);
        seenSounds = Append(news, "sound: ", Engine.PlayedSounds, seenSounds);
        seenAds = Append(news, "ad: ", MoPub.Log, seenAds);
        seenDesign = Append(news, "analytics: ", GameAnalyticsSDK.GameAnalytics.Events, seenDesign);
        seenMixpanel = Append(news, "analytics: ", Mixpanel.Events, seenMixpanel);
        seenAppsFlyer = Append(news, "analytics: ", AppsFlyer.Events, seenAppsFlyer);
        seenErrors = Append(news, "error: ", Engine.Errors, seenErrors);
        return news.ToString();
    }

    static int Append(StringBuilder news, string prefix, List<string> items, int seen)
    {
        // Prints from the last seen position to the end and returns the new length. If a log
        // shrank below seen, Math.Min makes the loop print nothing, and counting resumes from the
        // shorter length.
        for (int i = Math.Min(seen, items.Count); i < items.Count; i++)
        {
            news.AppendLine(prefix + items[i]);
        }
        return items.Count;
    }

    /// <summary>
    /// Keeps a's order and lets each line of b cancel one equal line of a: a = [x, x, y] and b =
    /// [x] give [x, y].
    /// </summary>
    static List<string> Minus(List<string> a, List<string> b)
    {
        List<string> rest = new List<string>(b);
        List<string> result = new List<string>();
        foreach (string line in a)
        {
            if (!rest.Remove(line))
            {
                result.Add(line);
            }
        }
        return result;
    }

    /// <summary>
    /// Roots are searched in engine order and the first match is returned; null if none.
    /// </summary>
    static GameObject Find(string name, Func<GameObject, bool> match)
    {
        foreach (GameObject root in Engine.Roots())
        {
            GameObject found = Find(root, name, match);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The object is checked before its children, and inactive subtrees are skipped.
    /// </summary>
    static GameObject Find(GameObject go, string name, Func<GameObject, bool> match)
    {
        if (!go.activeInHierarchy)
        {
            return null;
        }
        if (go.name == name && match(go))
        {
            return go;
        }
        foreach (Transform child in go.transform)
        {
            GameObject found = Find(child.gameObject, name, match);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
