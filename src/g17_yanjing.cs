/*
 * Every frame, this shows openControl while the scene's selected object is named item, and hides
 * it when another object is selected. Page 5 is set only on the frame it opens, and a null
 * selection leaves it as it is.
 */
using DG.Tweening;
using UnityEngine;

public class g17_yanjing : baseGuizi {

    public Transform openControl;
    public string item;

    private void Update()
    {
        GameObject go = gameSceneManager.instance.GetSelectOBJ();
        if(go != null)
        {
            if (go.name.Equals(item) && !openControl.gameObject.activeSelf)
            {
                openControl.gameObject.SetActive(true);
                GameManager.GetInstance().changeCurPage(5);
                return;
            }
            else if (!go.name.Equals(item) && openControl.gameObject.activeSelf)
            {
                openControl.gameObject.SetActive(false);
            }
        }
    }
}
