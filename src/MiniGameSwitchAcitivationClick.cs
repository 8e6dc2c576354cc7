/*
 * Toggles an overlay child named Activation on the clicked node. The first click creates it as a
 * fully opaque copy of the node, centred on the node and with raycasts off. Because the copy
 * starts active, the next click hides it.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameSwitchAcitivationClick : MiniGameNodeClick
{
    public override async Task NodeClick(GameObject clickedGO)
    {
        var tr = clickedGO.transform.Find("Activation");
        if (tr)
        {
            tr.gameObject.SetActive(!tr.gameObject.activeSelf);
        }
        else
        {
            var copy = Instantiate(clickedGO, clickedGO.transform);
            copy.name = "Activation";
            copy.GetComponent<Image>().raycastTarget = false;
            copy.transform.localPosition = Vector3.zero;
            copy.GetComponent<Image>().DOFade(1, 0);
        }
    }
}
