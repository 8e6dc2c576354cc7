/*
 * Runs one mini-game: it wires a click handler onto each node, filters clicks through the
 * registered click checks and runs the registered click actions. It then saves the clicked node
 * and evaluates completion. Helper components attach themselves in their own Awake by adding to
 * the check lists or subscribing to the events here, so the controller only ever sees delegates. A
 * click also triggers its ClickGroup members, and each completion check first asks every parent
 * controller to check itself. The ReturnButton's raycastTarget doubles as a busy flag that blocks
 * new clicks, and the button itself, until a click and its completion check finish.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;
using System;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 控制小游戏流程的控制器
/// </summary>
[DisallowMultipleComponent]
public class MiniGameController : MonoBehaviour
{

    /// <summary>
    /// Controllers whose completion check is started, and awaited alongside this one's, whenever
    /// this controller checks completion.
    /// </summary>
    [SerializeField, Space(10)]
    private MiniGameController[] ParentControllers;

    /// <summary>
    /// When false, nodes get an EventTrigger but no click entry, so clicks on them never reach
    /// OnPointerClick.
    /// </summary>
    [Space(10)] public bool NodeHasClickEvent = true;
    [Space(10)] public GameObject[] Nodes;
    [Space(10), SerializeField] private GameObject ReturnButton;

    public ClickGroup[] clickGroup;

    /// <summary>
    /// 过关效果
    /// </summary>
    public event Func<Task> CompleteAction;

    /// <summary>
    /// Once completion passes this sets Pause, which stops further clicks and per-frame checks in
    /// this controller.
    /// </summary>
    [Space(10)] public bool PauseOnComplete;

    /// <summary>
    /// When true, Update starts a completion check every frame while not paused, without awaiting
    /// it.
    /// </summary>
    [Space(10)] public bool CompletionChecksOnUpdate;

    /// <summary>
    /// 是否需要满足所有过关条件才算通关
    /// </summary>
    [Space(10)] public bool NeedAllComplete;

    /// <summary>
    /// ClickOrder records accepted clicks only when this is true.
    /// </summary>
    [Space(10)] public bool RecordClickOrder;
    public int MaxClickOrderCount;

    bool Pause;

    /// <summary>
    /// 过关条件
    /// </summary>
    public List<Predicate<MiniGameController>> MiniGameCompletionChecks = new List<Predicate<MiniGameController>>();

    public List<Predicate<GameObject>> MiniGameClickChecks = new List<Predicate<GameObject>>();

    /// <summary>
    /// 点击节点时执行的事件
    /// </summary>

    public event Func<GameObject, Task> ClickAction;

    /// <summary>
    /// 保存游戏状态、步骤事件
    /// </summary>
    public event Action<GameObject> SQLSaveAction;
    public event Action SQLLoadAction;

    [NonSerialized] public List<GameObject> ClickOrder = new List<GameObject>();
    /// <summary>
    /// Built in Awake from clickGroup: clicking a key node also runs the click for every node in
    /// its array.
    /// </summary>
    public Dictionary<GameObject, GameObject[]> ClickGroupDic = new Dictionary<GameObject, GameObject[]>();

    [Serializable]
    public class ClickGroup
    {
        public GameObject ClickGO;
        public GameObject[] GroupGOs;
    }

    /// <summary>
    /// A ClickGO that appears twice in clickGroup makes Dictionary.Add throw here.
    /// </summary>
    private void Awake()
    {
        foreach (var node in Nodes)
        {
            // Reuses an existing EventTrigger, so triggers already set in the scene are kept and
            // the click entry is appended to them.
            if (node.GetComponent<EventTrigger>() == null)
            {
                node.AddComponent<EventTrigger>();
            }
            if (NodeHasClickEvent)
            {
                EventTrigger.Entry clickEntry = new EventTrigger.Entry();
                clickEntry.eventID = EventTriggerType.PointerClick;
                clickEntry.callback.AddListener((e) => { OnPointerClick(node); });
                node.GetComponent<EventTrigger>().triggers.Add(clickEntry);
            }
        }
        foreach (var item in clickGroup)
        {
            ClickGroupDic.Add(item.ClickGO, item.GroupGOs);
        }
    }

    /// <summary>
    /// 初始化后的事件
    /// </summary>
    public event Action StartSetUpAction;
    public event Action DisableSetUpAction;
    public event Action EnableSetUpAction;

    /// <summary>
    /// Set-up handlers run before load handlers, so loading acts on the already set-up state.
    /// </summary>
    void Start()
    {
        StartSetUpAction?.Invoke();
        SQLLoadAction?.Invoke();
    }
    private void OnEnable()
    {
        EnableSetUpAction?.Invoke();
    }

    private void OnDisable()
    {
        DisableSetUpAction?.Invoke();
    }

    void Update()
    {
        if (CompletionChecksOnUpdate && !Pause)
        {
            CheckCompletion();
        }
    }
    private async void OnPointerClick(GameObject go)
    {
        // A false raycastTarget means an earlier click is still being processed, so this click is
        // dropped.
        if (ReturnButton.GetComponent<Image>().raycastTarget)
        {
            if (!Pause && IsLegalClick(go))
            {
                ReturnButton.GetComponent<Image>().raycastTarget = false;
                if (RecordClickOrder)
                {
                    ClickOrder.Add(go);
                }
                // The node's own click and each group member's click run concurrently, and
                // completion is checked only once all of them have finished.
                List<Task> task = new List<Task>();

                task.Add(Click(go));

                if (ClickGroupDic.ContainsKey(go))
                {
                    foreach (var item in ClickGroupDic[go])
                    {
                        task.Add(Click(item));
                    }
                }
                await Task.WhenAll(task);
                await CheckCompletion();

                // Re-enabled only after the completion check, including any completion actions it
                // started, has finished.
                ReturnButton.GetComponent<Image>().raycastTarget = true;
            }
        }
    }

    public async Task Click(GameObject go)
    {
        List<Task> clickTasks = new List<Task>();

        // Each handler is invoked separately because invoking a multicast Func directly returns
        // only the last handler's Task; this way every handler's Task is awaited. Save handlers
        // then run after all click effects.
        if (ClickAction != null)
        {
            foreach (var action in ClickAction.GetInvocationList())
            {
                clickTasks.Add(((Func<GameObject, Task>)action).Invoke(go));
            }
        }
        await Task.WhenAll(clickTasks);
        SQLSaveAction?.Invoke(go);
    }

    public bool IsLegalClick(GameObject go)
    {
        // With no registered click checks, every click is allowed.
        if (MiniGameClickChecks.Count == 0)
        {
            return true;
        }
        else
        {
            return MiniGameClickChecks.All(n => n(go));
        }
    }
    /// <summary>
    /// 是否满足过关条件
    /// </summary>
    public bool IsComplete
    {
        get
        {
            // With no completion checks the game never counts as complete. Example: checks
            // returning true and false give true when NeedAllComplete is false and false when it
            // is true.
            if (MiniGameCompletionChecks.Count == 0)
            {
                return false;
            }
            else
            {
                return NeedAllComplete ? MiniGameCompletionChecks.All(n => n(this)) : MiniGameCompletionChecks.Any(n => n(this));
            }
        }
    }

    /// <summary>
    /// 是否通关
    /// </summary>
    /// <returns></returns>
    private async Task CheckCompletion()
    {
        // Parent checks are started before this controller's own check, and their tasks are
        // awaited together with this controller's completion actions.
        List<Task> parentTasks = new List<Task>();

        foreach (var parentController in ParentControllers)
        {
            parentTasks.Add(parentController.CheckCompletion());
        }
        // Completion actions fire on each call that finds the conditions met, so without
        // PauseOnComplete a per-frame check fires them again every frame.
        if (IsComplete)
        {
            if (CompleteAction != null)
            {
                foreach (var action in CompleteAction.GetInvocationList())
                {
                    parentTasks.Add(((Func<Task>)action).Invoke());
                }
            }
            if (PauseOnComplete)
            {
                Pause = true;
            }
        }
        await Task.WhenAll(parentTasks);
        if (RecordClickOrder)
        {
            // Example: with MaxClickOrderCount 3, the check after the third recorded click
            // replaces ClickOrder with an empty list; at 0 it is never reset here.
            if (MaxClickOrderCount != 0 && MaxClickOrderCount == ClickOrder.Count)
            {
                ClickOrder = new List<GameObject>();
            }
        }
    }

}
