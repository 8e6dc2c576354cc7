using UnityEngine;

public class AddCLP : baseGuizi
{
    public string itemName;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.GetInstance().showCLP(itemName);
        onOpen();
    }

    private void OnEnable()
    {
        // Unity calls this hiding method, not the base one, so base setup runs only through this
        // call.
        base.OnEnable();
    }

    private void Awake()
    {
        base.Awake();
    }
}
