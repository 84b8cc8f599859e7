/*
 * Moves a projectile along its own forward axis at 10 units per second and removes it five seconds
 * after it starts.
 */
using UnityEngine;

public class NewBullet_Script : MonoBehaviour
{
    public Transform TheParent;

    void Start()
    {
        Destroy(gameObject, 5);
        TheParent = transform.parent;
        // Detaching from the parent lets the projectile travel on its own instead of following
        // whatever spawned it.
        gameObject.transform.parent = null;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * 10);
    }
}
