/*
 * After StartDelay ms sets GO to Active, then after Duration ms sets it to the opposite, whatever
 * GO's state was before the click.
 */
using System.Threading.Tasks;
using UnityEngine;

public class MiniGameTemporarySetActiveClick : MiniGameNodeClick
{
    public int StartDelay;
    public int Duration;
    public GameObject GO;
    public bool Active;

    public override async Task NodeClick(GameObject clickedGO)
    {
        await Task.Delay(StartDelay);
        GO.SetActive(Active);
        await Task.Delay(Duration);
        GO.SetActive(!Active);
    }
}
