using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameNodeSpriteSQLOperation : MiniGameSQLOperation
{
    [SerializeField] private Sprite[] sprites;

    public override void Load()
    {
        foreach (var go in controller.Nodes)
        {
            // Stored per node under Key plus the node name. An empty result means nothing was
            // saved, and -1 a sprite not in sprites; either way the sprite is left alone.
            var index = SQLManager.GetInstance().GetOtherInfo(Key + go.name, "", LevelInGame, SceneInLevel);
            if (index != "" && index != "-1")
            {
                go.GetComponent<Image>().sprite = sprites[System.Convert.ToInt32(index)];
            }
        }
    }

    public override void Save(GameObject go)
    {
        // Saves the sprite's index in sprites. A sprite not in the array is saved as -1.
        SQLManager.GetInstance().SetOtherInfo(Key + go.name,
            sprites.ToList().IndexOf(go.GetComponent<Image>().sprite) + "",
            LevelInGame, SceneInLevel);
    }
}
