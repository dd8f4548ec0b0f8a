[System.Serializable]
public class piece : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform myTransform;


    public virtual void Start()
    {
        myTransform = transform;
    }

    public virtual void Update()
    {
        // deltaTime makes this 250 degrees per second; at 50 fps, 5 per frame.
        myTransform.Rotate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 250f);
    }
}
