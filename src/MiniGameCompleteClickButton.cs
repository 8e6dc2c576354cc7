/*
 * On completion, shows a button, waits clickDelay milliseconds, then sends it a pointer click
 * through the event system as if the user had clicked it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using System.Threading.Tasks;
using System;
using UnityEngine.UI;

/// <summary>
/// 小游戏完成后点击指定按钮（当小游戏缺少一些功能时的辅助规则）
/// </summary>
public class MiniGameCompleteClickButton : MiniGameCompleteAction
{
    [SerializeField]
    int clickDelay;
    [SerializeField]
    GameObject clickButton;
    public override async Task OnComplete()
    {
        clickButton.SetActive(true);
        await Task.Delay(clickDelay);
        ExecuteEvents.Execute(clickButton, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}
