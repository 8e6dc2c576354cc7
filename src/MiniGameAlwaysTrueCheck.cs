/*
 * A completion condition whose check passes every time, whatever the controller's state.
 */
using UnityEngine;

/// <summary>
/// 一定过关（测试用，当默认只有结束动画才能抵达下一关，但开发前期动画没做好时用来跳过看看结束动画）
/// </summary>
public class MiniGameAlwaysTrueCheck : MiniGameCompletionCheck
{
    public override bool Check(MiniGameController controller)
    {
        return true;
    }
}
