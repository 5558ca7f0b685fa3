// Stand-in for the EZ GUI plug-in's UI controls: texts, sprites, sliders, buttons, radio buttons
// and panel managers. Only the members that the game's scripts and the player call; nothing is drawn,
// each control keeps the state that the player's `show` prints.
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IUIObject { }

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE }
    public INPUT_EVENT evt;
    public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class SpriteText : MonoBehaviour
{
    public string Text = "";
    public bool hidden;
    public void Hide(bool tf) { hidden = tf; }
}

public class PackedSprite : MonoBehaviour
{
    public int anim;
    public bool hidden;
    public void PlayAnim(int index) { anim = index; }
    public void DoAnim(int index) { anim = index; }
    public void Hide(bool tf) { hidden = tf; }
}

public class UISlider : MonoBehaviour
{
    public float Value;
    public bool hidden;
    public void Hide(bool tf) { hidden = tf; }
}

/// <summary>A tappable control: on a tap it takes its own state, calls its input delegates, then the
/// method that the scene named on the script that the scene named. A disabled control ignores taps.</summary>
public class UIControl : MonoBehaviour, IUIObject
{
    public bool controlIsEnabled = true;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;
    List<EZInputDelegate> inputDelegates = new List<EZInputDelegate>();

    public void AddInputDelegate(EZInputDelegate del) { inputDelegates.Add(del); }
    public void SetInputDelegate(EZInputDelegate del)
    {
        inputDelegates.Clear();
        inputDelegates.Add(del);
    }

    protected virtual void TakeState() { }

    public void Tap()
    {
        if (!controlIsEnabled) return;
        TakeState();
        foreach (EZInputDelegate del in inputDelegates.ToArray())
        {
            POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, targetObj = this };
            try { del(ref ptr); }
            catch (Exception e) { Engine.Out.WriteLine("Exception in input delegate of " + name + ": " + e); }
        }
        if (scriptWithMethodToInvoke && !string.IsNullOrEmpty(methodToInvoke)) Engine.Send(scriptWithMethodToInvoke, methodToInvoke);
    }
}

public class UIButton : UIControl { }

public class UIRadioBtn : UIControl
{
    public bool Value;
    protected override void TakeState() { Value = true; }
}

/// <summary>Remembers which panel is in; panels are not deactivated.</summary>
public class UIPanelManager : MonoBehaviour
{
    public enum MENU_DIRECTION { Auto, DOWN }
    public int current = -1;

    public void BringIn(int panel) { current = panel; }
    public void BringIn(int panel, MENU_DIRECTION dir) { current = panel; }
    public void Dismiss() { current = -1; }
    public void Dismiss(MENU_DIRECTION dir) { current = -1; }
}
