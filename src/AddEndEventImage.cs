using UnityEngine;

public class AddEndEventImage : baseGuizi
{
    // Start is called before the first frame update
    public string eventName;
    void Start()
    {
        // The end event key is registered before the object is marked opened.
        GameManager.GetInstance().regestEndEventKey(eventName);
        onOpen();
    }

    private void OnEnable()
    {
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }
}
