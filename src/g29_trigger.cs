/*
 * On any trigger contact, reports a hit by sending Click1 with this object to its grandparent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class g29_trigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        transform.parent.parent.SendMessage("Click1", gameObject);
    }
}
