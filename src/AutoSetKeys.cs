/*
 * Runs every frame, even in the editor, giving each child baseGuizi (inactive ones included) a
 * save key and, as its default, its current active state.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoSetKeys : MonoBehaviour
{
    public int LevelInGame;

    void Update()
    {
        int i  = 1;

        foreach (var item in this.transform.GetComponentsInChildren<baseGuizi>(true))
        {
            // Example: level 3, object Room, second child in hierarchy order gives g3_Room_2, so
            // reordering children changes their keys.
            item.saveOpenInfoKey = "g" + LevelInGame + "_" + this.transform.name + "_" + i++;
            item.DefaultValue = item.gameObject.activeSelf;
        }
    }
}
