using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Scratch
{
    [Fact]
    public void LongRun()
    {
        Game g = new Game();
        g.Data.SetAttr(Attrs.Attr_Clean, 8);
        g.Data.SetAllData();
        g.Player.Wait(1);
        g.Input.SetContral(TGameInput.GI_CleanPoo);
        g.Player.Wait(1);
        File.WriteAllText("/tmp/scratch.txt", g.Log.ToString() + g.Shown());
    }
}
