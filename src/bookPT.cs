/*
 * Drag-and-drop puzzle over a UI canvas. Items follow the pointer while dragged, and on release an
 * item either snaps back to its starting position or, if its isIn flag is set, hides itself and
 * its collider and reveals the matching answer. check then calls onOpen once every answer is
 * shown. Start records starting positions, registers both drag callbacks for each item, and
 * enables the child named colider after one second. The items, colliders, ans and isIn arrays are
 * matched by index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class bookPT : baseGuizi
{
    public Transform[] items;
    public Transform[] colliders;
    public Transform[] ans;
    
    Vector2[] oldPos;
    private Canvas canvas;
    private Transform root;
    Transform colider;
    /// <summary>
    /// Start resets every flag to false, and a released item is accepted only while its flag is
    /// true.
    /// </summary>
    public bool[] isIn;
    // Start is called before the first frame update
    void Start()
    {
        root =  GameObject.Find("Canvas_ui").transform;
        canvas=root.GetComponent<Canvas>();
        
        oldPos = new Vector2[items.Length];
        isIn = new bool[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            oldPos[i] = items[i].localPosition;
            // The index i is passed as user data for the end-drag callback, which reads it back
            // from obj[0].
            NewEventInterface.AddOnEvent(items[i],onDrag,"onDrag");
            NewEventInterface.AddOnEvent(items[i],onEndDrag,"onEndDrag",i);
        }

        mainCamera = Camera.main;
        colider = transform.Find("colider");
        timerManager.GetInstance().addTimer(1f, (timerID, userData) =>
        {
            colider.gameObject.SetActive(true);
        });
    }
    void onDrag(Transform tr)
    {
        Vector2 pos=Vector2.one;
        // The pointer is converted into the local space of the canvas root using the canvas
        // camera, and the result is assigned directly as the item's local position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera,out pos);
        tr.localPosition = new Vector3(pos.x,pos.y,0);
    }
    
    void onEndDrag(Transform tr,object[] obj)
    {
        int index = (int) obj[0];
        if (isIn[index])
        {
            
            tr.gameObject.SetActive(false);
            colliders[index].gameObject.SetActive(false);
            ans[index].gameObject.SetActive(true);
            check();
            return;
        }
   
        // An item that is not accepted returns to the local position recorded in Start.
        tr.localPosition = oldPos[index];
    }

    private Camera mainCamera;
    RaycastHit objhit;
    Ray _ray;
    void OnEnable()
    {
        base.OnEnable();
    }

    void Awake()
    {
        base.Awake();
    }

    void check()
    {
        // Any inactive answer stops the check, so onOpen runs only when all answers are active.
        for (int i = 0; i < ans.Length; i++)
        {
            if (!ans[i].gameObject.activeSelf)
            {
                return;
            }
        }

        onOpen();
    }
}
