/*
 * Acts as a water source that fills or empties the selected container. Fill accepts an empty or
 * half can or shampoo bottle, and Pour accepts a full or half one; each spawns the matching
 * animation and starts After with a delay and a type code. After consumes the selected item and
 * sets its amount to full or empty through CanScript or ShampooScript. It then gives back the
 * matching full or empty item in one of four slots. isFilling and the hidden return button keep a
 * second action from starting until After ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FillWaterController : MonoBehaviour
{
    public GameObject CanFill;
    public GameObject CanPour;
    public GameObject ShampooFill;
    public GameObject ShampooPour;
    public GameObject click;
    GameObject temp;
    GameObject seleOBJ;
    public Transform GetItem;
    public Transform item1;
    public Transform item2;
    /// <summary>
    /// item1 and item2 receive the full can and full bottle, and item3 and item4 the empty bottle
    /// and empty can, as mapped in After.
    /// </summary>
    public Transform item3;
    public Transform item4;
    bool isFilling;
    public GameObject returnBtn;
    public void Fill()
    {
        
        
        if (!isFilling)
        {
            isFilling = true;
            
            seleOBJ = gameSceneManager.instance.GetSelectOBJ();
            
            // The bottle is checked before the can; if neither matches, the lock is released below
            // and nothing happens.
            if (seleOBJ != null)
                if (seleOBJ.name == "g2_s10_EmptyShampooBottle" || seleOBJ.name == "g2_s10_HalfShampooBottle")
                {
                    temp = Instantiate(ShampooFill, transform.parent);
                    temp.SetActive(true);
                    StartCoroutine(After(1.3f,0));
                    return;
                }
            
            if (seleOBJ != null)
                if (seleOBJ.name == "g2_s10_EmptyCan" || seleOBJ.name == "g2_s10_HalfCan")
                {
                    temp = Instantiate(CanFill, transform.parent);
                    temp.SetActive(true);
                    StartCoroutine(After(1.3f,1));
                    return;
                }
            isFilling = false;
        }
    }
    public void Pour()
    {
        if (!isFilling)
        {
            isFilling = true;
            seleOBJ = gameSceneManager.instance.GetSelectOBJ();
            
            if (seleOBJ != null)
                if (seleOBJ.name == "g2_s10_FullShampooBottle" || seleOBJ.name == "g2_s10_HalfShampooBottle")
                {
                    temp = Instantiate(ShampooPour, transform.parent);
                    temp.SetActive(true);
                    // Type codes: 0 and 1 fill the bottle and can, 2 and 3 empty them; pours wait
                    // 1.6 s, fills 1.3 s.
                    StartCoroutine(After(1.6f,2));
                return;
                }
            
            if (seleOBJ != null)
                if (seleOBJ.name == "g2_s10_FullCan" || seleOBJ.name == "g2_s10_HalfCan")
                {
                    temp = Instantiate(CanPour, transform.parent);
                    temp.SetActive(true);
                    StartCoroutine(After(1.6f,3));
                return;
                }
            isFilling = false;
        }
    }
    IEnumerator After(float time,int type)
    {
        // Stays hidden from the start of the animation until the new item is given and the lock is
        // cleared.
        returnBtn.SetActive(false);
        yield return new WaitForSeconds(time);
        temp.SetActive(false);
        Destroy(temp);
        
        // Only the selected container is consumed; this source has no item of its own.
        gameSceneManager.instance.useItem(seleOBJ.name, true);
        string itemName = "";
        switch (type)
        {
            case 0:
                ShampooScript.Instance.FillToFull();
                itemName = "g2_s10_FullShampooBottle";
                break;
            case 1:
                CanScript.Instance.FillToFull();
                itemName = "g2_s10_FullCan";
                break;
            case 2:
                ShampooScript.Instance.Pour();
                itemName = "g2_s10_EmptyShampooBottle";
                break;
            case 3:
                CanScript.Instance.Pour();
                itemName = "g2_s10_EmptyCan";
                break;
        }
        Transform t = null;
        // Maps the new item name to its slot; e.g. type 3 gives EmptyCan, which goes to item4.
        if (itemName == "g2_s10_FullShampooBottle")
        {
            t = item2;
        }
        else if (itemName == "g2_s10_FullCan")
        {
            t = item1;
        }
        else if (itemName == "g2_s10_EmptyShampooBottle")
        {
            t = item3;
        }
        else if (itemName == "g2_s10_EmptyCan")
        {
            t = item4;
        }
        gameSceneManager.instance.getItem(t, itemName, 1);
        yield return new WaitForSeconds(0.7f);
        
        // The lock is cleared only after the extra 0.7 s, so taps during that delay are still
        // ignored.
        isFilling = false;
        returnBtn.SetActive(true);
    }
}
