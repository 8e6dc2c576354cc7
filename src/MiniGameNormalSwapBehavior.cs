/*
 * Swaps the sprites of the two nodes' UI Images directly through a temporary, so the swap
 * completes synchronously.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Threading.Tasks;
using DG.Tweening;

/// <summary>
/// 直接用image互换
/// </summary>
public class MiniGameNormalSwapBehavior : MiniGameSwapBehavior
{
    public override async Task Swap(GameObject go1, GameObject go2)
    {
        Sprite temp = go1.GetComponent<Image>().sprite;
        go1.GetComponent<Image>().sprite = go2.GetComponent<Image>().sprite;
        go2.GetComponent<Image>().sprite = temp;
    }
}
