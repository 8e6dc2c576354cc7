/*
 * Toggles a highlight on clicked nodes: while a highlight is showing, any click hides it.
 * Otherwise the clicked node's child named "Focus" is reused, or created from focusSprites, and
 * shown at full alpha. The shown highlight is kept in focus between clicks.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Threading.Tasks;
using System.Linq;
using DG.Tweening;

public class MiniGameFocusClick : MiniGameNodeClick
{
    GameObject focus;
    [SerializeField, Header("高亮图,需自定义位置时可不填并在每个Node下创建一个名为\"Focus\"的物体")]
    Sprite[] focusSprites;
    [SerializeField, Header("勾上时需在上方数组放入与每个Node对应的高亮图,不勾时只用放入通用高亮图")]
    bool useSeparateFocusSprite;
    public override async Task NodeClick(GameObject clickedGO)
    {
        if (focus)
        {
            // A zero-duration DOFade sets the alpha at once; the object stays in place for reuse
            // on a later click.
            focus.GetComponent<Image>().DOFade(0, 0);
            focus = null;
        }
        else
        {
            Transform child = clickedGO.transform.Find("Focus");
            if (!child)
            {
                focus = new GameObject();
                focus.transform.SetParent(clickedGO.transform, false);
                if (useSeparateFocusSprite)
                {
                    // Uses the clicked node's index in the controller's Nodes, so focusSprites
                    // must follow the same order.
                    focus.AddComponent<Image>().sprite = focusSprites[controller.Nodes.ToList().IndexOf(clickedGO)];
                }
                else
                {
                    focus.AddComponent<Image>().sprite = focusSprites[0];
                }
                focus.GetComponent<Image>().SetNativeSize();
                focus.name = "Focus";
                focus.GetComponent<Image>().raycastTarget = focus;
            }
            else
            {
                focus = child.gameObject;
            }

            focus.GetComponent<Image>().DOFade(1, 0);
        }
    }
}
