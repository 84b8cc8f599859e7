using UnityEngine;

public class BulletPlayer : MonoBehaviour
{
  
    // Start is called before the first frame update
    void Start()
    {
        // At 10 units per second, a 3 second lifetime lets the bullet travel about 30 units.
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * 10);
        
    }

}
