/*
 * Base for save and load logic: Awake subscribes Load to the controller's load event, which Start
 * raises once after the start set-up handlers. It subscribes Save to the save event, which is
 * raised with the node after that click's effects finish.
 */
using UnityEngine;


/// <summary>
/// 小游戏存档操作,前提是MiniGameController要挂在同一物体上
/// </summary>
public abstract class MiniGameSQLOperation : MonoBehaviour
{
    public int LevelInGame;
    public int SceneInLevel;
    public string Key;
    public MiniGameController controller => transform.GetComponent<MiniGameController>();
    public void Awake()
    {
        if (controller)
        {
            controller.SQLLoadAction += Load;
            controller.SQLSaveAction += Save;
        }
        else
        {
            throw new System.Exception("找不到MiniGameController");
        }
    }

    /// <summary>
    /// 存储时的操作
    /// </summary>
    /// <param name="go"></param>
    public abstract void Save(GameObject go);

    /// <summary>
    /// 读取时的操作
    /// </summary>
    public abstract void Load();
}
