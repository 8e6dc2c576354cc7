/*
 * On each click advances the node's Text to the next string of a cycle list, wrapping from last to
 * first. The list is setUp's Texts when setUp is set and otherwise this component's own, and it is
 * optionally shuffled once in Awake.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameGeneralTextClick : MiniGameNodeClick
{
    [SerializeField] private MiniGameGeneralTextSetUp setUp;
    [SerializeField] private string[] Texts;
    [SerializeField] private bool RandomizeOrder;
    private List<string> textList;

    private void Awake()
    {
        base.Awake();
        if (setUp)
        {
            Texts = setUp.Texts;
        }

        if (RandomizeOrder)
        {
            System.Random rdm = new System.Random();
            textList = Texts.OrderBy(n => rdm.Next()).ToList();
        }
        else
        {
            textList = Texts.ToList();
        }
    }

    public override async Task NodeClick(GameObject clickedGO)
    {
        // A text not in the list gives index -1, so the node switches to the first entry.
        int currentTextIndex = textList.IndexOf(clickedGO.GetComponent<Text>().text);
        clickedGO.GetComponent<Text>().text = currentTextIndex < textList.Count - 1
            ? textList[currentTextIndex + 1]
            : textList[0];
    }
}
