/*
 * Gives every controller node a random string from Texts and redraws all of them while any
 * configured completion check passes, so the puzzle does not begin already solved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameGeneralTextSetUp : MiniGameSetUp
{
    public string[] Texts;

    [Header("防止直接生成出正确密码,可不填")]
    public MiniGameTextOrderCompletionCheck[] textOrderCompletionChecks;

    private System.Random rdm = new System.Random();
    public override void SetUp()
    {
        foreach (var go in controller.Nodes)
        {
            go.GetComponent<Text>().text = Texts[rdm.Next(Texts.Length)];
        }

        // With an empty check array Any is false, and the first draw is kept.
        while (textOrderCompletionChecks.Any(n => n.Check(controller)))
        {
            foreach (var go in controller.Nodes)
            {
                go.GetComponent<Text>().text = Texts[rdm.Next(Texts.Length)];
            }
        }
    }
}
