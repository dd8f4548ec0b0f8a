/*
 * Spins the object about its local z axis at 250 degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class piece : MonoBehaviour
{
    public Transform myTransform;

    public virtual void Start()
    {
        myTransform = transform;
    }

    public virtual void Update()
    {
        myTransform.Rotate(Vector3.forward * Time.deltaTime * 250f);
    }
}
