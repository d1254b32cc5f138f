/*
 * On any collision, resets dudeBody's rotation to zero and then gives it a fixed impulse of
 * (xForce, yForce).
 */
using UnityEngine;

public class Trampoline : MonoBehaviour {
    public float xForce,yForce;
    public Transform dudeBody;
    void OnCollisionEnter2D()
    {
        dudeBody.eulerAngles = new Vector3(0,0,0);
        dudeBody.rigidbody2D.AddForce(new Vector2(xForce,yForce),ForceMode2D.Impulse);
    }
}
