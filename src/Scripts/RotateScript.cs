using UnityEngine;


public class RotateScript : MonoBehaviour
{
    public float speed;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // speed is degrees per second around z, scaled by deltaTime so it does not depend on frame
        // rate.
        transform.Rotate(new Vector3(0, 0, speed) * Time.deltaTime);       
    }
}
