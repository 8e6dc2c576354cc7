/*
 * Reports each trigger entry to the grandparent's Click1, passing this object as the argument.
 */
using UnityEngine;

public class g6_enterColider : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    void OnTriggerEnter(Collider other) {
        transform.parent.parent.SendMessage("Click1",gameObject);
    }
}
