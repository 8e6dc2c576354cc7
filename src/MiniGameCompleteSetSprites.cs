/*
 * On completion, gives the UI Image on Gos[i] the sprite sprites[i], so Gos needs at least as many
 * entries as sprites.
 */
using UnityEngine;

using System.Threading.Tasks;

public class MiniGameCompleteSetSprites : MiniGameCompleteAction
{
    [SerializeField]
    Sprite[] sprites;
    [SerializeField]
    GameObject[] Gos;
    public override async Task OnComplete()
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            Gos[i].GetComponent<UnityEngine.UI.Image>().sprite = sprites[i];
        }
    }
}
