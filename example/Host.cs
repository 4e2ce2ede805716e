// The host's part of input and output: an 854x480 phone screen, touches delivered to the
// controls on the screen by name, frames run, GUIManager's methods called by name, and what
// the screen holds written out.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the GUIManager that Scene.BuildMenu returns and turns each text command into touches, key
/// presses, frames of game time or reflective calls on it. Every reply and error message is written
/// to Output, which is the console unless it is replaced before commands run.
/// </summary>
public class Host
{
    public readonly GUIManager Gui;
    public TextWriter Output = Console.Out;

    public Host()
    {
        // The screen size is set before BuildMenu, so the scene is built against an 854x480
        // screen.
        Engine.SetScreen(854, 480);
        Gui = Scene.BuildMenu();
    }

    // Runs the start: the loading panel, then the main menu once the fade is over
    public void Start()
    {
        // Engine.Run advances game time by the given seconds. Nothing else waits here, so a Show
        // right after Start sees whatever panel 1.5 seconds of frames leave.
        Engine.Run(1.5f);
    }

    // One command: tap/press/release NAME, press NAME X Y (holds a touch there), slide NAME VALUE,
    // wait SECONDS, call METHOD [ARGS], key NAME [SECONDS], gamepad open|closed, show
    public void Execute(string line)
    {
        // Runs of spaces or tabs count as one separator, so "tap  PlayButton" still gives two
        // words and a blank line gives none.
        string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // A first word starting with # makes the whole line a comment, which does nothing.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }

        // Bad input from every command is reported by the handlers below. A missing word indexes
        // past the array, float.Parse rejects a bad number, and a wrong enum name or gamepad state
        // raises ArgumentException. Exceptions from the game itself are caught earlier, by Play.
        try
        {
            switch (words[0])
            {
            case "tap":
                Tap(words[1]);
                break;
            case "press":
                // With coordinates, as in "press Slider 400 240", a touch is held at that screen
                // point before the PRESS is sent. Without them, no touch is held.
                if (words.Length > 3)
                {
                    Engine.HoldTouch(new Vector2(Number(words[2]), Number(words[3])));
                }
                Send(words[1], POINTER_INFO.INPUT_EVENT.PRESS);
                break;
            case "release":
                // Any touch held by "press NAME X Y" ends here, before the RELEASE reaches the
                // control.
                Engine.ReleaseTouches();
                Send(words[1], POINTER_INFO.INPUT_EVENT.RELEASE);
                break;
            case "slide":
                Slide(words[1], Number(words[2]));
                break;
            case "wait":
                // The number is parsed outside the lambda. A bad value therefore reaches the "not
                // a number" handler instead of being swallowed by Play's catch-all.
                float seconds = Number(words[1]);
                Play(() => Engine.Run(seconds));
                break;
            case "call":
                // words[2..] holds every word after the method name and may be empty. Call fills
                // any missing arguments from the parameter defaults.
                Call(words[1], words[2..]);
                break;
            case "key":
                // Key names match ignoring case, as in "key escape 0.5". Without a duration, 0 is
                // passed, which still holds the key for one frame.
                Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), words.Length > 2 ? Number(words[2]) : 0.0f);
                break;
            case "gamepad":
                // Only the exact words "open" and "closed" pass. Anything else is reported through
                // the ArgumentException handler.
                if (words[1] != "open" && words[1] != "closed")
                {
                    throw new ArgumentException();
                }
                RailShooterManager.Singleton.XperiaInput.GamePadSlidOut = words[1] == "open";
                break;
            case "show":
                Output.Write(Show());
                break;
            default:
                Output.WriteLine("unknown command " + words[0] + ": tap, press, release, slide, wait, call, key, gamepad or show");
                break;
            }
        }
        catch (IndexOutOfRangeException)
        {
            Output.WriteLine("missing argument: " + line);
        }
        catch (FormatException)
        {
            Output.WriteLine("not a number: " + line);
        }
        catch (ArgumentException)
        {
            Output.WriteLine("not a value of its kind: " + line);
        }
    }

    // As Unity's console does, an exception that the game throws is written out and the game goes on
    void Play(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Reflection wraps whatever an invoked method throws in TargetInvocationException, so
            // the inner exception is written to show the game's own error.
            Output.WriteLine(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A finger down and up on the control
    public void Tap(string name)
    {
        // TAP follows only when the control was found. Send reports a missing name once, so
        // tapping an absent control writes one message, not two.
        if (Send(name, POINTER_INFO.INPUT_EVENT.PRESS))
        {
            Send(name, POINTER_INFO.INPUT_EVENT.TAP);
        }
    }

    // A key held down while the game runs for that long (one frame at least), then let go
    public void Key(KeyCode key, float seconds)
    {
        // The key is down for a first Step whatever the duration, then Run covers the rest. For
        // example, 0.5 seconds at a frame time of 1/30 s gives one step plus about 0.467 s.
        Engine.HoldKey(key);
        Play(() =>
        {
            Engine.Step();
            Engine.Run(seconds - Engine.FrameTime);
        });
        // The release happens outside Play, so the key is let go even when the game threw during
        // those frames.
        Engine.ReleaseKey(key);
    }

    // A slider's knob dragged to a value and let go
    public void Slide(string name, float value)
    {
        // Find reports an absent name. A control that is not a UISlider, or a disabled slider, is
        // ignored without a message.
        UISlider slider = Find(name) as UISlider;
        if (slider != null && slider.controlIsEnabled)
        {
            // The value is set directly rather than dragged there. A RELEASE then follows, as a
            // finger lifting off the knob would send.
            slider.Value = value;
            Send(name, POINTER_INFO.INPUT_EVENT.RELEASE);
        }
    }

    /// <summary>
    /// Delivers one pointer event to the named control on the current panel and then runs one
    /// frame. It returns false only when no such control is found. The POINTER_INFO is a default
    /// value apart from evt.
    /// </summary>
    bool Send(string name, POINTER_INFO.INPUT_EVENT evt)
    {
        IUIObject control = Find(name);
        if (control == null)
        {
            return false;
        }

        POINTER_INFO ptr = new POINTER_INFO();
        ptr.evt = evt;
        Play(() =>
        {
            control.OnInput(ptr);
            // The frame after the event also runs inside Play. An exception from either the
            // handler or the frame is written out, and Send still returns true.
            Engine.Step();
        });
        return true;
    }

    // The control of that name that the current panel shows
    IUIObject Find(string name)
    {
        // The search starts at the current panel, so controls on other panels are never found by
        // name.
        IUIObject control = Find(Gui.m_gameMenuPanelManager.CurrentPanel.transform, name);
        if (control == null)
        {
            Output.WriteLine("no control " + name + " on the screen");
        }
        return control;
    }

    /// <summary>
    /// Searches depth first: a child's whole subtree is searched before the next sibling, and the
    /// first match in that order wins when names repeat. Inactive objects and hidden controls are
    /// skipped together with everything under them.
    /// </summary>
    static IUIObject Find(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            ControlBase control = child.GetComponent<ControlBase>();
            if (!child.gameObject.active || (control != null && control.IsHidden()))
            {
                continue;
            }
            // An object with the right name but no ControlBase does not match, though its children
            // are still searched.
            if (child.name == name && control != null)
            {
                return control;
            }

            IUIObject found = Find(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // Calls a GUIManager method, or sets a property, by name
    public void Call(string name, string[] args)
    {
        // NonPublic is included, so private GUIManager members can be called by name too.
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        MethodInfo method = typeof(GUIManager).GetMethod(name, flags);
        PropertyInfo property = typeof(GUIManager).GetProperty(name, flags);

        // When both exist, a method takes precedence over a property of the same name.
        if (method != null)
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; ++i)
            {
                // Missing trailing arguments take the parameter's declared default, and extra
                // words are ignored. For example, a method (int a, bool b = true) called with "3"
                // receives 3 and true.
                values[i] = i < args.Length ? Value(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
            }
            Play(() =>
            {
                method.Invoke(Gui, values);
                Engine.Step();
            });
        }
        else if (property != null && property.CanWrite)
        {
            // Only the first word is used as the property's value. With no word, args[0] produces
            // the "missing argument" message in Execute.
            object value = Value(args[0], property.PropertyType);
            Play(() =>
            {
                property.SetValue(Gui, value);
                Engine.Step();
            });
        }
        else
        {
            Output.WriteLine("GUIManager has no method " + name);
        }
    }

    static object Value(string word, Type type)
    {
        // Enum names match ignoring case. Other types go through Convert.ChangeType with invariant
        // culture, for example "true" to bool or "0.25" to float.
        return type.IsEnum ? Enum.Parse(type, word, true) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    // The current panel and its visible controls, with the HUD in game and the PlayStation pad's
    // lit buttons while the pad is on the screen
    public string Show()
    {
        StringBuilder text = new StringBuilder();
        UIPanelBase panel = Gui.m_gameMenuPanelManager.CurrentPanel;
        text.AppendLine("panel " + panel.name);
        Describe(panel.transform, "  ", text);

        // The HUD line is added only while the in-game panel is current.
        if (panel == Gui.m_inGamePanel)
        {
            text.AppendLine("  HUD: " + Hud());
        }

        // Start puts the pad 10 up, just above the screen; below that it shows
        if (Gui.m_playstationPad != null && Gui.m_playstationPad.transform.position.y < 10.0f)
        {
            // The pad's active children are its lit buttons, listed in transform order.
            StringBuilder lit = new StringBuilder("  PlaystationPad, lit:");
            foreach (Transform button in Gui.m_playstationPad.transform)
            {
                if (button.gameObject.active)
                {
                    lit.Append(" " + button.name);
                }
            }
            text.AppendLine(lit.ToString());
        }
        return text.ToString();
    }

    /// <summary>
    /// Writes one line per shown object, indented two more spaces for each level, then recurses
    /// into it. The following are skipped with their subtrees: inactive objects, hidden controls,
    /// the Ammo node (which Hud summarizes), and SpriteText labels that sit directly under a
    /// control.
    /// </summary>
    static void Describe(Transform parent, string indent, StringBuilder text)
    {
        foreach (Transform child in parent)
        {
            ControlBase control = child.GetComponent<ControlBase>();
            SpriteText label = child.GetComponent<SpriteText>();
            if (!child.gameObject.active || (control != null && control.IsHidden()) || child.name == "Ammo" ||
                (label != null && parent.GetComponent<ControlBase>() != null))
            {
                continue;
            }

            StringBuilder line = new StringBuilder(indent + child.name);
            // Quoted text comes from the object's SpriteText if it has one, otherwise from a
            // non-empty control Text. For example, a button PlayButton with text Play gives
            // "PlayButton 'Play'".
            if (label != null || (control != null && control.Text != string.Empty))
            {
                line.Append(" '" + (label != null ? label.Text : control.Text) + "'");
            }
            // "disabled" takes precedence over a button's state, so a disabled button never shows
            // its controlState.
            if (control != null && !control.controlIsEnabled)
            {
                line.Append(" disabled");
            }
            else if (control is UIButton && ((UIButton)control).controlState != UIButton.CONTROL_STATE.NORMAL)
            {
                line.Append(" " + ((UIButton)control).controlState);
            }
            if (control is UIStateToggleBtn)
            {
                // StateNum 1 is written as "on" and any other state as "off".
                line.Append(((UIStateToggleBtn)control).StateNum == 1 ? " on" : " off");
            }
            if (control is UISlider)
            {
                line.Append(" value " + ((UISlider)control).Value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (control is UIScrollList && ((UIScrollList)control).SelectedItem != null)
            {
                line.Append(" selected " + ((UIScrollList)control).SelectedItem.gameObject.name);
            }
            // A label's alpha is written only below 1, but a Renderer's material alpha is always
            // written. For example, the red tint, which Scene makes transparent, shows " alpha
            // 0.00".
            if (label != null && label.Color.a < 1.0f)
            {
                line.Append(" alpha " + label.Color.a.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (child.GetComponent<Renderer>() != null)
            {
                line.Append(" alpha " + child.GetComponent<Renderer>().material.color.a.ToString("0.00", CultureInfo.InvariantCulture));
            }
            text.AppendLine(line.ToString());
            Describe(child, indent + "  ", text);
        }
    }

    // The weapon on the board, the bullets in its clip and the magazines left
    public string Hud()
    {
        string weapon = "none";
        // Each visible icon overwrites weapon. If several are visible, the last in this order
        // (tommy gun, pistol, rifle, shotgun) is named.
        foreach (UIButton icon in new UIButton[] { Gui.m_tommyGun, Gui.m_pistol, Gui.m_rifle, Gui.m_shotgun })
        {
            if (!icon.IsHidden())
            {
                weapon = icon.name;
            }
        }

        int bullets = 0;
        int magazines = 0;
        // Counts every visible UIButton under the Ammo node, the bullet's parent. Buttons whose
        // parent's name ends in MagazinesParent count as magazines, and the rest count as bullets.
        // The three Magazine buttons Scene puts under each MagazinesParent are counted while
        // visible.
        foreach (UIButton b in Gui.m_tommyGunBulletBR.transform.parent.GetComponentsInChildren<UIButton>())
        {
            if (!b.IsHidden())
            {
                if (b.transform.parent.name.EndsWith("MagazinesParent"))
                {
                    ++magazines;
                }
                else
                {
                    ++bullets;
                }
            }
        }
        return "weapon " + weapon + ", bullets " + bullets + ", magazines " + magazines + (Gui.m_plusSign.IsHidden() ? string.Empty : " +");
    }
}
