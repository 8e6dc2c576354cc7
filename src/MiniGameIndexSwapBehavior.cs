/*
 * Swaps two nodes through sprite-set indices: each node has its own sprite set, and a swap gives
 * each node the sprite from its own set at the index the other node was showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Threading.Tasks;
using System.Linq;
using System;

/// <summary>
/// 用索引值交换
/// </summary>
public class MiniGameIndexSwapBehavior : MiniGameSwapBehavior
{
    /// <summary>
    /// 每个图集按顺序排列
    /// </summary>
    [SerializeField, Header("每个Node可转变的图集,顺序与Controller中的Nodes相对应,每个图集的图片数需一致")]
    SeperateSprites[] nodeSprites;

    [Serializable]
    public class SeperateSprites
    {
        public Sprite[] sprites;
    }
    Dictionary<GameObject, Sprite[]> SpritesDic;

    /// <summary>
    /// Unity calls this Awake in place of the base one, so base.Awake is called to register Swap;
    /// nodeSprites[i] is paired with the controller's Nodes[i].
    /// </summary>
    private void Awake()
    {
        base.Awake();
        SpritesDic = new Dictionary<GameObject, Sprite[]>();

        for (int i = 0; i < nodeSprites.Length; i++)
        {
            SpritesDic.Add(swapClick.controller.Nodes[i], nodeSprites[i].sprites);
        }
    }

    /// <summary>
    /// 通过图片在各自图集中的索引交换，约定Image控件的图片需为指定图集
    /// </summary>
    /// <param name="go1">被最先点击的节点</param>
    /// <param name="go2">第二次点击的节点</param>
    /// <returns></returns>
    public override async Task Swap(GameObject go1, GameObject go2)
    {
        // Example: go1 shows sprite 2 of its set and go2 shows sprite 0 of its set, so go1 gets
        // its sprite 0 and go2 gets its sprite 2.
        int i1 = SpritesDic[go1].ToList().IndexOf(go1.GetComponent<Image>().sprite);
        int i2 = SpritesDic[go2].ToList().IndexOf(go2.GetComponent<Image>().sprite);

        go1.GetComponent<Image>().sprite = SpritesDic[go1][i2];
        go2.GetComponent<Image>().sprite = SpritesDic[go2][i1];
    }
}
