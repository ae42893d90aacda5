/*
 * On each collision, sends Damage with 1 to the collider's object and sets the shoot flag.
 */
using UnityEngine;

public class DistrucableObjectCheck : MonoBehaviour
{
    private bool shoot;

    public void Start()
    {
        InvokeRepeating("Shoot", 0.05f, 0.05f);
    }

    public void Update()
    {
    }

    public void Shoot()
    {
    }

    public void OnCollisionEnter(Collision collision)
    {
        // DontRequireReceiver avoids an error when nothing on the hit object handles Damage.
        collision.collider.gameObject.SendMessage("Damage", 1f, SendMessageOptions.DontRequireReceiver);
        shoot = true;
    }
}
