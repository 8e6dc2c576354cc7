using UnityEngine;

public class callCliclOp : MonoBehaviour
{
    public GameObject go;
    // Start is called before the first frame update
    void Start()
    {
        // Runs the target's click once at Start, using its child named "click".
        go.GetComponent<open_guizi>().Click(go.transform.Find("click") );
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
