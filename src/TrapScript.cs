/*
 * When a collider with a matching tag enters, waits 0.5 seconds, widens its sphere collider to
 * radius 4, and destroys itself 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapScript : MonoBehaviour
{
    
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == " ")
        {
            StartCoroutine(DestroyTrap());
        }
        
    }

    // Destroy Trap 
    IEnumerator DestroyTrap()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<SphereCollider>().radius = 4;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }
}
