using System;
using UnityEngine;

/// <summary>
/// A drop target of bookPT, one of its colliders under the colider child: while item i is over
/// target i, the book's isIn[i] holds.
/// </summary>
public class bookPT_colider : MonoBehaviour
{
    private bookPT book;
    private int index;

    void Awake()
    {
        book = transform.parent.parent.GetComponent<bookPT>();
        index = Array.IndexOf(book.colliders, transform);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform == book.items[index])
            book.isIn[index] = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform == book.items[index])
            book.isIn[index] = false;
    }
}
