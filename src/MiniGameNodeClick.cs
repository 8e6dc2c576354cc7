/*
 * Base for click effects: Awake subscribes NodeClick to the controller's ClickAction. For each
 * accepted click, the controller awaits every subscriber's task before saving and checking
 * completion.
 */
using UnityEngine;

using System.Threading.Tasks;
/// <summary>
/// 点击某个节点后的效果，相当于操作栈里的一条命令
/// </summary>
public abstract class MiniGameNodeClick : MonoBehaviour
{
    public MiniGameController controller => transform.GetComponent<MiniGameController>();
    public void Awake()
    {
        if (controller)
        {
            controller.ClickAction += NodeClick;
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    public abstract Task NodeClick(GameObject clickedGO);
}
