using UnityEngine;

public class Gear : MonoBehaviour
{
    public Rigidbody2D rb2D;

    public float maxSpeed;

    /// <summary>
    /// Torque is scaled down 200 times, so an Accel of 100 gives a 0.5 impulse.
    /// </summary>
    public void Accel(float value)
    {
        rb2D.AddTorque(value / 200, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
