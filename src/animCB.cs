using UnityEngine;

public class animCB : MonoBehaviour
{
    public System.Action cb;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs cb if one is assigned; nothing happens when it is null.
    /// </summary>
    public void OverCB()
    {
        if (cb != null) cb();
    }
}
