// Stand-in for the Facebook plug-in (CGFacebook): there is no sign-in service here, so a login is
// refused and LoginSuccessEvent never fires; a wall post is printed.
using System;
using UnityEngine;

public class CGFacebook : MonoBehaviour
{
    public static event Action LoginSuccessEvent;

    protected virtual void Awake() { }
    protected virtual void Start() { }

    public void Login() { Engine.Out.WriteLine("[facebook] login refused: no sign-in service"); }

    public void PostMessageOnWallDialog(string message, string picture, string link, string linkName, string caption, string description)
    {
        Engine.Out.WriteLine("[facebook] post: " + caption + " " + link);
    }
}
