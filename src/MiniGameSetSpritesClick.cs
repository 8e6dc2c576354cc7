/*
 * On any node click, sets the sprite of Gos[i] to sprites[i] for every index of sprites, whatever
 * node was clicked; Gos needs at least as many entries.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameSetSpritesClick : MiniGameNodeClick
{
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private GameObject[] Gos;

    public override async Task NodeClick(GameObject clickedGO)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            Gos[i].GetComponent<Image>().sprite = sprites[i];
        }
    }
}
