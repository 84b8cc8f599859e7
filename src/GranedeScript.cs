using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GranedeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Pushes the grenade along world negative forward once, at spawn.
        GetComponent<Rigidbody>().AddForce(-Vector3.forward * 600);
        StartCoroutine(DestroyNade());
    }

    IEnumerator DestroyNade()
    {
        yield return new WaitForSeconds(1.75f);
        // Enlarges the collider for 0.2 seconds before destruction, so physics sees the blast.
        GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        Destroy(this.gameObject, 0.2f);
    }
}
