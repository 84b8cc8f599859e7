/*
 * Drives a NavMesh zombie through four integer states. Each frame, Update first picks a state from
 * death, target and the last measured distance, then sets the animation, stopping and destination
 * for that state. A detection sphere assigns the target from outside, bullet triggers lower health
 * and reset the shooter's cop, and the melee and trigger methods toggle the melee object and
 * restart the sphere.
 */
using UnityEngine;
using UnityEngine.AI;


public class ZOMBOII_Script : MonoBehaviour
{
    public int Health = 2;
    public Animator anim;
    public bool AgentStop = false;
    public bool TargetAquired = false;
    public bool IsDead = false;
    public float TargetDist = 100;
    public GameObject TorsoChild;
    public Transform TheParr;
    public GameObject Melee;

    public int State = 0;
    // 0 = Idle
    // 1 = ChasingCivi
    // 2 = MeleeAttack
    // 3 = Dead

    public NavMeshAgent agent;
    public GameObject TargetObj;
    public GameObject ForwardDir;
    void Update()
    {
        AgentStop = agent.isStopped;

        if (IsDead)
        {
            this.transform.DetachChildren();
            State = 3;
        }else if (TargetObj == null && !IsDead)
        {
            State = 0;
        }else
        {
            // Within 1.5 units of an acquired target, State keeps its previous value.
            if (TargetDist <= 1.5f && TargetAquired && !IsDead)
            {

            }else if (TargetObj != null && !IsDead)
            {
                // With TargetDist at its default of 100, a first target starts in chase until a
                // measured distance of 4.5 or less switches it to melee.
                TargetAquired = true;
                // TargetDist is refreshed in the chase and melee states.
                if (TargetDist <= 4.5f && TargetAquired)
                {
                    transform.LookAt(TargetObj.transform.position);
                    State = 2;
                }
                else
                {
                    State = 1;
                }
            }
        }

        if (State == 0)
        {
            anim.SetInteger("State", 0);
            agent.isStopped = false;
            // Idle walks toward ForwardDir at speed 1, while chase follows the target at 3.5.
            agent.SetDestination(ForwardDir.transform.position);
            agent.speed = 1;
        }
        if (State == 1)
        {
            anim.SetInteger("State", 1);
            agent.isStopped = false;
            agent.SetDestination(TargetObj.transform.position);
            agent.speed = 3.5f;
            TargetDist = Vector3.Distance(transform.position, TargetObj.transform.position);
        }
        if (State == 2) 
        {
            anim.SetInteger("State", 2);
            // Melee keeps measuring the distance, so once the target is beyond 4.5 units, the next
            // frame returns to chase.
            agent.isStopped = true;
            TargetDist = Vector3.Distance(transform.position, TargetObj.transform.position);
        }
        if (State == 3)
        {
            anim.SetInteger("State", 3);
            agent.isStopped = true;
        }
    }

    public void OnTriggerEnter(Collider bullet)
    {
        if(bullet.gameObject.tag == "Bullet")
        {
            print("Bullet Detected");
            Health -= 1;
            // The !IsDead check runs the kill handling once, though later hits still lower Health.
            // The killing bullet's TheParent cop loses its zombie reference and returns to State
            // 0.
            if (Health <= 0 && !IsDead)
            {
                print("FOKIN Zombie DEAD");
                TheParr = bullet.GetComponent<NewBullet_Script>().TheParent;
                TheParr.gameObject.GetComponent<Cop_Script>().Zomboiii = null;
                TheParr.gameObject.GetComponent<Cop_Script>().State = 0;
                IsDead = true;
            }
        }
    }

    public void MeleeStart()
    {
        Melee.SetActive(true);
    }
    public void MeleeStop() 
    {
        Melee.SetActive(false);
    }

    public void RedoTrig() 
    {
        // Setting Radio to 1 makes the detection sphere grow again from its smallest size.
        TorsoChild.GetComponent<ZOMDetection_Script>().Radio = 1;
    }
}
