/*
 * A click on the target checks the selected inventory item. If it is the one named g27_shoutao, a
 * copy of its daoju child flies to the target, the item is used and saved as placed, and
 * OtherCheck runs after 0.5 s. Any other selection, or none, only blinks the dian image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g27_dianxian : baseGuizi {

    public Transform click;
    public Transform dian;
    void Start () {
        NewEventInterface.AddOnEvent(click, Click);
    }

    void Click(Transform go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        GameObject obj = gameSceneManager.instance.GetSelectOBJ();
        if (obj != null && obj.name.Equals("g27_shoutao"))
        {
            Transform tr = obj.transform.Find("daoju");
            Transform clone = Instantiate(tr, tr.position, tr.rotation, tr.parent);
            // worldPositionStays keeps the copy where it appears while moving it under the UI
            // root, so the copy can travel outside its original container.
            clone.SetParent(uiManager.instance.transform, true);
            timerManager.GetInstance().addTimer(0.5f, (timerid, useData) => { OtherCheck(); });
            clone.DOMove(click.position, 0.5f).OnKill(()=>{ DestroyObject(clone.gameObject);});
            gameSceneManager.instance.useItem(obj.name, true);
            SQLManager.GetInstance().ChangePutItemState(obj.name, LevelInGame, sceneInGame, true);
        }
        else
        {
            Sequence sq = DOTween.Sequence();
            sq.Append(dian.GetComponent<Image>().DOFade(1, 0.25f));
            sq.Append(dian.GetComponent<Image>().DOFade(0, 0.25f));
        }
        
    }

}
