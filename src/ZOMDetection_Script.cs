/*
 * Grows a trigger sphere from radius 1 by 25 units per second. When a Civilian-tagged collider
 * enters, it becomes the chase target of the ZOMBOII_Script on ZomActual.
 */
using UnityEngine;

public class ZOMDetection_Script : MonoBehaviour
{
    public float Radio = 1;
    public GameObject ZomActual;
    public SphereCollider SphColl;
    // Start is called before the first frame update
    void Start()
    {
        SphColl = GetComponent<SphereCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Growth stops only after Radio passes 100, so the radius can end slightly above 100.
        if(Radio <= 100)
        Radio += Time.deltaTime * 25;
        SphColl.radius = Radio;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Civilian")
        {
            print("CIVI DETEC STAY");
            ZomActual.GetComponent<ZOMBOII_Script>().TargetAquired = true;
            ZomActual.GetComponent<ZOMBOII_Script>().TargetObj = other.gameObject;
            ZomActual.GetComponent<ZOMBOII_Script>().State = 1;
        }
    }

}
