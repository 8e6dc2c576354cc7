/*
 * On completion, deactivates every InactiveGO object and then activates every ActiveGO object, so
 * an object in both lists ends up active.
 */
using UnityEngine;

using System.Threading.Tasks;

public class MiniGameCompleteSetActivation : MiniGameCompleteAction
{
    public GameObject[] ActiveGO;
    public GameObject[] InactiveGO;
    public override async Task OnComplete()
    {
        foreach (var go in InactiveGO)
        {
            go.SetActive(false);
        }
        foreach (var go in ActiveGO)
        {
            go.SetActive(true);
        }
    }
}
