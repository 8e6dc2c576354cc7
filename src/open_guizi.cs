using UnityEngine;

/// <summary>
/// Opens the close-up panel it is given.
/// </summary>
public class open_guizi : MonoBehaviour
{
    public GameObject guizi;

    public void Click(Transform tr)
    {
        guizi.SetActive(true);
    }
}
