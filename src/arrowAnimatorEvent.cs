/*
 * When OnBroke is called it adds a Rigidbody, so physics takes over the object.
 */
using UnityEngine;

public class arrowAnimatorEvent : MonoBehaviour
{
    public void OnBroke()
    {
        gameObject.AddComponent<Rigidbody>();
    }
}
