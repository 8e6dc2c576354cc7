using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFrameworkTests : GameTest
{
    /// <summary>
    /// Level 22's code lock: three wheels of three digits, answer 2-3-1; solved, it hides itself and
    /// opens the drawer.
    /// </summary>
    static g22_mima CodeLock()
    {
        LevelScene();
        baseGuizi drawer = Make<baseGuizi>("Canvas_scene/PanelRoot/drawer");
        drawer.saveOpenInfoKey = "g22_drawer";
        drawer.LevelInGame = 22;
        drawer.gameObject.SetActive(false);
        GameObject panel = Make("Canvas_scene/PanelRoot/mima");
        panel.SetActive(false);
        g22_mima codeLock = panel.AddComponent<g22_mima>();
        codeLock.saveOpenInfoKey = "g22_lock";
        codeLock.DefaultValue = true;
        codeLock.LevelInGame = 22;
        codeLock.answer = new[] { 2, 3, 1 };
        codeLock.btns = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            codeLock.btns[i] = Make("Canvas_scene/PanelRoot/mima/" + (i + 1), typeof(Image)).transform;
            for (int d = 0; d < 3; d++) Make("Canvas_scene/PanelRoot/mima/" + (i + 1) + "/" + d, typeof(Image));
        }
        codeLock.openOBJ = new[] { drawer.transform };
        codeLock.closeOBJ = new[] { panel.transform };
        panel.SetActive(true);
        return codeLock;
    }

    [Fact]
    public void SolvedLockOpensTheDrawerAndANewSceneShowsItAgain()
    {
        CodeLock();
        Host.Frame();
        foreach (string wheel in new[] { "1", "1", "2", "2", "3" })
            Tap("Canvas_scene/PanelRoot/mima/" + wheel);
        Assert.Null(GameObject.Find("Canvas_scene/PanelRoot/drawer"));

        Tap("Canvas_scene/PanelRoot/mima/2");
        Assert.NotNull(GameObject.Find("Canvas_scene/PanelRoot/drawer"));
        Assert.Null(GameObject.Find("Canvas_scene/PanelRoot/mima"));

        Host.Reset();
        CodeLock();
        Host.Frame();
        Assert.NotNull(GameObject.Find("Canvas_scene/PanelRoot/drawer"));
        Assert.Null(GameObject.Find("Canvas_scene/PanelRoot/mima"));
    }
}
