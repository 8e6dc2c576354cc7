using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Ending screen: fades in over 3 s, waits 2 s, then moves to the next level.
/// </summary>
public class g29_end : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Sequence sq = DOTween.Sequence();

        transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        sq.Append(transform.GetComponent<Image>().DOFade(1f, 3));
        sq.AppendInterval(2);
        sq.AppendCallback(()=> { GameManager.passLevel(GameManager.cur_level + 1); });
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
