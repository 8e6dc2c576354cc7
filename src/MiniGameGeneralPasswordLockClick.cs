/*
 * Cycles a node's sprite to the next one in a list when it is clicked. A child named Next holds
 * the coming sprite, and after Duration milliseconds the node takes it on. Awake chooses the list,
 * taking the Sprites of setUp if one is set and otherwise this component's own, and shuffles it
 * once if asked. When AutoGenerateMovement is set, Awake also adds two MiniGameMoveClick
 * components: one moves the node down by MoveDistance over Duration, and the other starts after
 * Duration and moves it back up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameGeneralPasswordLockClick : MiniGameNodeClick
{
    [Header("可不填，填入时将使用其中的Sprite数组而不使用下面填入的")]
    [SerializeField] private MiniGameGeneralSprtesSetUp setUp;
    [SerializeField] private Sprite[] Sprites;
    [SerializeField] private bool RandomizeOrder;
    [SerializeField] private int Duration;
    [SerializeField] private bool AutoGenerateMovement;
    [Header("AutoGenerateMovement时或Node下没有Next物体时需填入,值为其变换时的移动距离")]
    [SerializeField] private float MoveDistance;
    /// <summary>
    /// This is the cycle order; a sprite not in it gives IndexOf -1, so the node moves to entry 0.
    /// </summary>
    private List<Sprite> spriteList;

    private void Awake()
    {
        base.Awake();
        if (setUp)
        {
            Sprites = setUp.Sprites;
        }

        if (RandomizeOrder)
        {
            System.Random rdm = new System.Random();
            // The shuffle sorts by random keys once per Awake, so this order can differ from that
            // of other components sharing the same set-up.
            spriteList = Sprites.OrderBy(n => rdm.Next()).ToList();
        }
        else
        {
            spriteList = Sprites.ToList();
        }

        if (AutoGenerateMovement)
        {
            var moveClick = gameObject.AddComponent<MiniGameMoveClick>();
            moveClick.Duration = Duration;
            moveClick.MoveY = -MoveDistance;
            moveClick.MoveStyle = Ease.OutQuad;

            var nextMoveClick = gameObject.AddComponent<MiniGameMoveClick>();
            nextMoveClick.StartDelay = Duration;
            nextMoveClick.MoveY = MoveDistance;
        }
    }

    public override async Task NodeClick(GameObject clickedGO)
    {
        GameObject next;
        // Next is created on the first click as a copy of the node, parented to it and raised by
        // MoveDistance, with raycasts off so the copy never takes clicks.
        if (clickedGO.transform.Find("Next"))
        {
            next = clickedGO.transform.Find("Next").gameObject;
        }
        else
        {
            next = Instantiate(clickedGO, clickedGO.transform);
            next.GetComponent<Image>().raycastTarget = false;
            next.transform.localPosition = new Vector3(0, MoveDistance, 0);
            next.name = "Next";
        }

        int currentSpriteIndex = spriteList.IndexOf(clickedGO.GetComponent<Image>().sprite);
        // The cycle wraps from last to first: with three sprites, index 1 gives 2 and index 2
        // gives 0.
        next.GetComponent<Image>().sprite = currentSpriteIndex < spriteList.Count - 1
            ? spriteList[currentSpriteIndex + 1]
            : spriteList[0];

        // Task.Delay takes milliseconds, so Duration is in milliseconds here and in the
        // MiniGameMoveClick components added in Awake.
        await Task.Delay(Duration);
        clickedGO.GetComponent<Image>().sprite = next.GetComponent<Image>().sprite;
    }
}
