/*
 * Runs a pour between the two containers. Tapping this object, whose sprite marks it as a can or a
 * shampoo bottle, pours into it from the other container that is selected. Fill checks the sprite
 * and the selection, spawns a pour animation and hides this image. After then waits for the
 * animation and updates the shared CanScript and ShampooScript amounts. It replaces both inventory
 * items with ones named for the new amounts, or ends the level when an amount reaches 300. The
 * isFilling flag blocks overlapping pours, and OnEnable shows the hidden image again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FillGameController : MonoBehaviour
{
    public GameObject CanFill;
    public GameObject ShampooFill;
    /// <summary>
    /// Pour animation instance spawned by Fill and destroyed by After.
    /// </summary>
    GameObject temp;
    /// <summary>
    /// Item selected when Fill was tapped; After consumes it by name, so it must stay set until the
    /// coroutine resumes.
    /// </summary>
    GameObject seleOBJ;
    public Transform GetItem;
    public GameObject Return;
    bool isFilling;
    /// <summary>
    /// Slots that receive the new can item (item1) and shampoo bottle item (item2) after a pour.
    /// </summary>
    public Transform item1;
    public Transform item2;
    public void Fill()
    {
        
        // Guard against a second tap while the pour animation and its coroutine are still running;
        // cleared only at the end of After, when no valid source is selected or at a full target.
        if (!isFilling)
        {
            isFilling = true;
            Return.SetActive(false);
            seleOBJ = gameSceneManager.instance.GetSelectOBJ();
            // The target is identified only by its current sprite name, so the sprite must match
            // one of these names exactly for a pour to start.
            if (transform.GetComponent<Image>().sprite.name == "g2_s10_EmptyCan"|| transform.GetComponent<Image>().sprite.name == "g2_s10_HalfCan")
            {
                if(seleOBJ!=null)
                if(seleOBJ.name == "g2_s10_FullShampooBottle" || seleOBJ.name == "g2_s10_HalfShampooBottle")
                {
                    temp = Instantiate(ShampooFill, transform.parent);
                    temp.SetActive(true);
                    // A zero-duration fade hides this image at once while the animation plays;
                    // OnEnable sets alpha back to 1.
                    transform.GetComponent<Image>().DOFade(0, 0);
                    StartCoroutine(After(1.6f,0));
                    return;
                }
                // Reached with no selection or the wrong kind of selection: the lock is released
                // and Return is shown again.
                isFilling = false;
                Return.SetActive(true);
            }
            else if (transform.GetComponent<Image>().sprite.name == "g2_s10_EmptyShampooBottle" || transform.GetComponent<Image>().sprite.name == "g2_s10_HalfShampooBottle")
            {
                if (seleOBJ != null)
                    if (seleOBJ.name == "g2_s10_FullCan" || seleOBJ.name == "g2_s10_HalfCan")
                    {
                        temp = Instantiate(CanFill, transform.parent);
                        temp.SetActive(true);
                        transform.GetComponent<Image>().DOFade(0, 0);
                        StartCoroutine(After(1.6f,1));
                        return;
                    }
                isFilling = false;
                Return.SetActive(true);
            }
            else
            {
                isFilling = false;
                Return.SetActive(true);
            }
        }
    }
    IEnumerator After(float time,int type)
    {
        yield return new WaitForSeconds(time);
        temp.SetActive(false);
        Destroy(temp);

        // The source and this target are both consumed from inventory and re-added below under
        // names that match their new amounts.
        gameSceneManager.instance.useItem(seleOBJ.name, true);
        gameSceneManager.instance.useItem(this.transform.GetComponent<Image>().sprite.name, true);
        string itemname1 = "";
        string itemname2 = "";
        switch (type)
        {
            case 0:
                CanScript.Instance.Fill();
                // Only a full capacity shows as full; any other nonzero amount shows as half.
                if (CanScript.Instance.CurrentAmount == CanScript.Capacity)
                {
                    itemname1 = "g2_s10_FullCan";

                }
                else
                {
                    itemname1 = "g2_s10_HalfCan";
                }
                // The bottle was the source in this case, so it can only end up empty or half,
                // never full.
                if (ShampooScript.Instance.CurrentAmount == 0)
                {
                    itemname2 = "g2_s10_EmptyShampooBottle";
                }
                else
                {
                    itemname2 = "g2_s10_HalfShampooBottle";
                }
                break;
            case 1:
                ShampooScript.Instance.Fill();
                // The can was the source here, so it can only end up empty or half.
                if (CanScript.Instance.CurrentAmount == 0)
                {
                    itemname1 = "g2_s10_EmptyCan";
                }
                else
                {
                    itemname1 = "g2_s10_HalfCan";
                }
                if (ShampooScript.Instance.CurrentAmount == ShampooScript.Capacity)
                {
                    itemname2 = "g2_s10_FullShampooBottle";
                }
                else
                {
                    itemname2 = "g2_s10_HalfShampooBottle";
                }
                break;
            
        }
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        // On completion, CheckForComplete awards its own item, so the normal pair is skipped; e.g.
        // a can reaching 300 puts the 300Can item in item1 and moves the help page.
        if (!CheckForComplete())
        {
            gameSceneManager.instance.getItem(item1, itemname1, 1);
            gameSceneManager.instance.getItem(item2, itemname2, 1);
        }
        yield return new WaitForSeconds(0.7f);
        Return.SetActive(true);
        // After the short delay, a click on Return is simulated so its click handler runs as if
        // the player pressed it.
        ExecuteEvents.Execute(Return, pointer, ExecuteEvents.pointerClickHandler);
        isFilling = false;
    }

    bool CheckForComplete()
    {
        // The can is checked first; if both amounts are 300, only the can item is given.
        if (CanScript.Instance.CurrentAmount == 300)
        {
            string itemname = "g2_s10_300Can";
            gameSceneManager.instance.getItem(item1, itemname, 1);
            GameManager.GetInstance().changeCurPage(GameManager.GetInstance().setHelpMaxPage(GameManager.cur_level));
            return true;
        }
        if (ShampooScript.Instance.CurrentAmount == 300)
        {
            string itemname = "g2_s10_300Shampoo";
            gameSceneManager.instance.getItem(item2, itemname, 1);
            GameManager.GetInstance().changeCurPage(GameManager.GetInstance().setHelpMaxPage(GameManager.cur_level));
            return true;
        }
        return false;
    }
    private void OnEnable()
    {
        // Undoes the zero-duration fade from Fill, so the image is visible whenever this object is
        // enabled again.
        transform.GetComponent<Image>().DOFade(1,.0f);
       
    }
}
