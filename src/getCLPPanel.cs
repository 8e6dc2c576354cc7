using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a collected item's name and icon until it is tapped.
/// </summary>
public class getCLPPanel : MonoBehaviour
{
    void Awake()
    {
        NewEventInterface.AddOnEvent(transform, close);
    }

    public void show(string name)
    {
        transform.Find("name").GetComponent<Text>().text = name;
        transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("item1/" + name);
    }

    void close(Transform tr)
    {
        Destroy(gameObject);
    }
}
