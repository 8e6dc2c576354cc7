/*
 * Click check that accepts a click only while the scene manager's selected object has a name
 * listed in ItemNames; the clicked object is not inspected.
 */
using System;
using System.Linq;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;

public class MiniGameSelectedItemClickCheck : MiniGameClickCheck
{
    public string[] ItemNames;
    public override bool Check(GameObject go)
    {
        // An empty selection fails the first test, so its name is only read when something is
        // selected.
        if (gameSceneManager.instance.GetSelectOBJ() && ItemNames.ToList().Contains(gameSceneManager.instance.GetSelectOBJ().name))
        {
            return true;
        }
        return false;
    }
}
