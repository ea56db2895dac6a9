// The devices' part: one typed command sets the input, runs frames and prints what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Every command except axis, move, show and unknown ones ends by running frames through Host.Step;
/// those four only change state or print, so their effect shows with the next command that steps.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Frame length in seconds for every Host.Step the commands make; wait turns its seconds into a
    /// whole count of these frames.
    /// </summary>
    public const float Step = 0.05f;

    public static void Run(string line)
    {
        // Dropping empty entries lets several spaces separate words; rest rejoins everything after
        // the command word with single spaces, so a name that contains spaces stays one argument.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words.Skip(1));
        // Any exception from a command ends up here as an error line, and the input loop carries
        // on: a missing word, a number that doesn't parse, a name Find can't match or a missing
        // component.
        try
        {
            switch (words[0])
            {
                case "wait":
                    // The frame count is seconds divided by Step and rounded: wait 0.12 gives 2.4,
                    // so 2 frames. Math.Max makes any count that rounds to 0, including wait 0,
                    // still run one frame.
                    for (int i = 0; i < Math.Max(1, (int)Math.Round(Number(words[1]) / Step)); i++) Host.Step(Step);
                    break;
                case "key":
                    // The whole rest of the line is the key name, which Input.GetKeyDown looks up
                    // in Host.keys during the frame that follows.
                    Host.keys.Add(rest);
                    Host.Step(Step);
                    break;
                case "click":
                    // A last word of left or right counts as a side only when there are at least
                    // three words. So "click left" clicks an object named left, while "click Door
                    // 1 left" clicks the left part of "Door 1".
                    string side = words.Length > 2 && (words[^1] == "left" || words[^1] == "right") ? words[^1] : null;
                    Click(side == null ? rest : string.Join(" ", words.Skip(1).SkipLast(1)), side);
                    break;
                case "point":
                    // A bare "point" passes null, which moves the pointer off every object.
                    Enter(rest == "" ? null : Find(rest));
                    Host.Step(Step);
                    break;
                case "rightdrag":
                    // Deltas are set and the right button is held for exactly one frame, then the
                    // button is released and the axes are removed, so later frames read 0 for
                    // them.
                    Host.axes["Mouse X"] = Number(words[1]);
                    Host.axes["Mouse Y"] = Number(words[2]);
                    Host.buttons[1] = Host.buttonsDown[1] = true;
                    Host.Step(Step);
                    Host.buttons[1] = false;
                    Host.axes.Remove("Mouse X");
                    Host.axes.Remove("Mouse Y");
                    break;
                case "axis":
                    // The value stays until another axis or rightdrag command changes it.
                    Host.axes[words[1]] = Number(words[2]);
                    break;
                case "collide":
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    // Each object is sent OnCollisionEnter with a Collision that names the other
                    // one, and then one frame runs.
                    a.SendMessage("OnCollisionEnter", new Collision(b));
                    b.SendMessage("OnCollisionEnter", new Collision(a));
                    Host.Step(Step);
                    break;
                case "move":
                    // An object without a Rigidbody throws here, and the catch in Run reports it.
                    Find(words[1]).GetComponent<Rigidbody>().velocity = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Host.log("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Host.log("error: " + e.Message);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A live object by name, UI elements and colliders first, as the pointer would meet them.</summary>
    static GameObject Find(string name)
    {
        var found = Host.Live.Where(g => g.name == name).ToList();
        // Among live objects with this name, one with a RectTransform or Collider wins over the
        // first match. If none has the name, the throw surfaces as "error: nothing named …".
        return found.FirstOrDefault(g => g.GetComponent<RectTransform>() || g.GetComponent<Collider>()) ?? found.FirstOrDefault()
            ?? throw new ArgumentException("nothing named " + name);
    }

    /// <summary>Left button down on the object, at its middle or on the left or right half of it.</summary>
    static void Click(string name, string side)
    {
        GameObject target = Find(name);
        RectTransform rect = target.GetComponent<RectTransform>();
        float width = rect ? rect.sizeDelta.x : 0;
        // The position is treated as the left edge of the UI width. With width 200 at x 100, left
        // gives 150, the middle 200 and right 250. Without a RectTransform the width is 0, so
        // every side gives the position.
        float x = target.transform.position.x + width * (side == "left" ? 0.25f : side == "right" ? 0.75f : 0.5f);
        // The pointer enters before the press, so UI handlers see OnPointerEnter first, as they
        // would with a real pointer. Clicking the object already pointed at doesn't enter it
        // again.
        if (Host.pointer != target) Enter(target);
        Host.mousePosition = new Vector3(x, target.transform.position.y, 0);
        Host.buttons[0] = Host.buttonsDown[0] = true;
        Button button = target.GetComponent<Button>();
        // A Button takes priority and fires onClick only when interactable. Other UI elements get
        // OnPointerDown on each handler, and non-UI objects receive OnMouseDown by SendMessage.
        if (button)
        {
            if (button.interactable) button.onClick.Invoke();
        }
        else if (rect)
        {
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(new PointerEventData(EventSystem.current));
        }
        else target.SendMessage("OnMouseDown");
        // The left button is held for one frame and then released.
        Host.Step(Step);
        Host.buttons[0] = false;
    }

    /// <summary>The pointer moves over the object (or over nothing): UI elements hear it enter.</summary>
    static void Enter(GameObject target)
    {
        Host.pointer = target;
        if (target && target.GetComponent<RectTransform>())
            foreach (IPointerEnterHandler handler in target.GetComponents<IPointerEnterHandler>())
                handler.OnPointerEnter(new PointerEventData(EventSystem.current));
    }

    static void Show()
    {
        Host.log($"scene {Host.activeScene} | cursor {Cursor.texture?.name ?? "none"} | screen {Screen.width}x{Screen.height} {Screen.fullScreenMode}"
            + $" | antiAliasing {QualitySettings.antiAliasing} | vSync {QualitySettings.vSyncCount} | shadows {QualitySettings.shadows} {QualitySettings.shadowResolution}");
        // Walks start only at parentless live objects, at depth 1 (two spaces); children are
        // reached through their transforms.
        foreach (GameObject root in Host.Live.Where(g => g.transform.parent == null).ToList()) Show(root.transform, 1);
    }

    static void Show(Transform t, int depth)
    {
        // An object that is inactive itself is skipped together with its whole subtree.
        if (!t.gameObject.activeSelf) return;
        GameObject g = t.gameObject;
        string line = new string(' ', depth * 2) + g.name;
        if (g.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
        if (g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp) line += $" \"{tmp.text}\"";
        // Colours are compared by their printed text, so any colour that prints the same as white
        // is left out.
        if (g.GetComponent<Graphic>() is Graphic graphic && graphic.color.ToString() != Color.white.ToString()) line += " color " + graphic.color;
        // An Image is listed only when it is disabled ("hidden") or partly filled, for example "
        // fill 0.5".
        if (g.GetComponent<Image>() is Image image && (!image.enabled || image.fillAmount < 1)) line += image.enabled ? $" fill {image.fillAmount:0.##}" : " hidden";
        if (g.GetComponent<Button>() is Button button) line += button.interactable ? " [button]" : " [button, off]";
        if (g.GetComponent<CanvasGroup>() is CanvasGroup group) line += $" alpha {group.alpha:0.##}";
        if (g.GetComponent<AudioSource>() is AudioSource audio) line += audio.enabled ? " audio on" : " audio off";
        if (g.GetComponent<ParticleSystem>() is ParticleSystem particles) line += particles.isPlaying ? " particles playing" : " particles stopped";
        // Positions are printed only for objects that have a Renderer, Collider, Camera or
        // RotateCamera.
        if (g.GetComponent<Renderer>() || g.GetComponent<Collider>() || g.GetComponent<Camera>() || g.GetComponent<RotateCamera>())
            line += " at " + t.position;
        if (g.GetComponent<Camera>()) line += " angles " + t.eulerAngles;
        // As with colour, the scale is compared by its printed text.
        if (t.localScale.ToString() != Vector3.one.ToString()) line += " scale " + t.localScale;
        if (g.GetComponent<Rigidbody>() is Rigidbody body && body.velocity.magnitude > 0) line += " velocity " + body.velocity;
        // Only a texture set under "_Diffuse" is named.
        if (g.GetComponent<Renderer>() is Renderer renderer && renderer.material.GetTexture("_Diffuse") is Texture texture) line += " texture " + texture.name;
        Host.log(line);
        // Children go one level deeper, which adds two more spaces.
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
