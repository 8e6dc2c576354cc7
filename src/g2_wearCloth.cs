/*
 * Runs a dress-up puzzle with three categories: cloth, pants and shoes. Clicking an item stores
 * its number (its name) for the category given by its parent's name. clear then redraws every
 * highlight and worn piece from value. check calls a page change for each category that matches
 * answer, and OtherCheck when all three match and GetCanOp allows it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class g2_wearCloth : baseGuizi
{
    public Transform[] clothShow;
    public Transform[] pantsShow;
    public Transform[] shoesShow;
    public Transform[] cloth;
    public Transform[] pants;
    public Transform[] shoes;
    /// <summary>
    /// One slot per category; 5 marks nothing picked, so clear skips that category.
    /// </summary>
    int[] value = new int[3];
    public int[] answer;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < value.Length; i++)
        {
            value[i] = 5;
        }
        // cloth, pants, shoes and the three show arrays are indexed together, so all need at least
        // cloth.Length entries.
        for (int i = 0; i < cloth.Length; i++)
        {
            cloth[i].GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
            pants[i].GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
            shoes[i].GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
            NewEventInterface.AddOnEvent(cloth[i], Click);
            NewEventInterface.AddOnEvent(pants[i], Click);
            NewEventInterface.AddOnEvent(shoes[i], Click);
            clear();
        }
    }
    void Click(Transform go) 
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        go.GetChild(0).gameObject.SetActive(true);
        if (go.parent.name == "cloth")
        {           
            clothShow[int.Parse(go.name) - 1].gameObject.SetActive(true);
            value[0] = int.Parse(go.name);
        }
        else if (go.parent.name == "pants")
        {
            pantsShow[int.Parse(go.name) - 1].gameObject.SetActive(true);
            value[1] = int.Parse(go.name);
        }
        else if (go.parent.name == "shoes")
        {
            shoesShow[int.Parse(go.name) - 1].gameObject.SetActive(true);
            value[2] = int.Parse(go.name);
        }
        // clear switches everything off and then back on from value, so the item picked here stays
        // shown while the category's earlier pick is hidden.
        clear();
        check();
    }
    void clear()
    {
        for (int i = 0; i < cloth.Length; i++)
        {
            cloth[i].GetChild(0).gameObject.SetActive(false);
            pants[i].GetChild(0).gameObject.SetActive(false);
            shoes[i].GetChild(0).gameObject.SetActive(false);
            clothShow[i].gameObject.SetActive(false);
            pantsShow[i].gameObject.SetActive(false);
            shoesShow[i].gameObject.SetActive(false);
        }
        if (value[0] != 5)
        {
            cloth[value[0] - 1].GetChild(0).gameObject.SetActive(true);
            clothShow[value[0] - 1].gameObject.SetActive(true);
        }
        if (value[1] != 5)
        {
            pants[value[1] - 1].GetChild(0).gameObject.SetActive(true);
            pantsShow[value[1] - 1].gameObject.SetActive(true);
        }
        if (value[2] != 5)
        {
            shoes[value[2] - 1].GetChild(0).gameObject.SetActive(true);
            shoesShow[value[2] - 1].gameObject.SetActive(true);
        }
    }
    void check() {
        // Each matching category calls its own page change (2, 3, 4) after every click, even if it
        // matched before.
        if (value[0] == answer[0])
        {
            GameManager.GetInstance().changeCurPage(2);
        }
        if (value[1] == answer[1])
        {
            GameManager.GetInstance().changeCurPage(3);
        }
        if (value[2] == answer[2])
        {
            GameManager.GetInstance().changeCurPage(4);
        }
        for(int i=0;i<answer.Length;i++)
        {
            if (answer[i] != value[i])
            {
                return;
            }
        }       
        if (GetCanOp())
        {
            OtherCheck();
        }
    }
}
