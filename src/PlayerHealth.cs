/*
 * Tracks player health: each bullet hit costs 20, and from player level 5 on, regen is added every
 * frame.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
   public static PlayerHealth playerHealth;

   public int health;
   public int regen;

    // Update is called once per frame
    void Update()
    {
        if(PlayerLevelUpSystem.playerLevelUpSystem.level >= 5)
        {
            // The amount is added per frame, not scaled by time, and can overshoot: 100 with regen
            // 100 becomes 200, and then adding stops.
            if(health <=100)
            {
                health += regen;
            }
        }
       
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Bullet")
        {
            health -= 20;
            Destroy(other.gameObject);
        }
    }
}
