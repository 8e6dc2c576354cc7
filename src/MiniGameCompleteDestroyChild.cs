/*
 * On completion, looks under each object in DestroyChildGOs for a child found by each entry of
 * DestroyNames and destroys it. Names that match nothing are skipped.
 */
using UnityEngine;

using System.Threading.Tasks;
using UnityEngine.Animations;

public class MiniGameCompleteDestroyChild : MiniGameCompleteAction
{
    public GameObject[] DestroyChildGOs;
    public string[] DestroyNames;
    public override async Task OnComplete()
    {
        foreach (var father in DestroyChildGOs)
        {
            foreach (var destroyName in DestroyNames)
            {
                Transform child = father.transform.Find(destroyName);
                if (child)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
