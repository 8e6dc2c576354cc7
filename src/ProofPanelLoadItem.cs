/*
 * Shows each item named in uiManager.instance.itemListName on the node at the same index. The
 * sprite is loaded from Resources under item1/ into the node's first child, which is then made
 * opaque; there must be at least as many nodes as names.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ProofPanelLoadItem : MiniGameSetUp
{
    public override void SetUp()
    {
        var v = uiManager.instance.itemListName;
        for (int i = 0; i < v.Count; i++)
        {
            controller.Nodes[i].transform.GetChild(0).GetComponent<Image>().sprite =
                Resources.Load<Sprite>("item1/" + v[i]);
            controller.Nodes[i].transform.GetChild(0).GetComponent<Image>().DOFade(1, 0);
        }
    }
}
