using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerShooting : MonoBehaviour
{
    // Player bullet
    [SerializeField] GameObject bullet;

    /// <summary>
    /// This holds the next time a shot is allowed, not an interval. A shot at 3.0 s sets it to 3.2
    /// s, so at most 5 shots per second.
    /// </summary>
    float nextShotTime = 0.25f;
    float effectsDisplayTime = 0f;           // The proportion of the timeBetweenBullets that the effects will display for.
    float timeBetweenBullets = 0.2f;         // The time between each shot.

    int level;
    int effectNumber = 0;

    [SerializeField] GameObject[] effect;

    // Pick the shooting effect depending on the player's level

    void CheckLevel()
    {
       level = PlayerLevelUpSystem.playerLevelUpSystem.level;

        if(level >= 1 && level < 5 && level < 10)
        {
            effectNumber = 1;
        }

        if(level >= 5 && level < 10 && level > 1)
        {
            effectNumber = 1;
        }

        if(level >= 10 && level > 5 && level > 1)
        {
            effectNumber = 1;
        }


    }

    
    void Update ()
    {
        // If the Fire1 button is being press and it's time to fire...

        if(Input.GetButton("Fire1") && Time.time > nextShotTime)
        {
            // Reset the time since last bullet.
            nextShotTime = Time.time + timeBetweenBullets;

            // Shoot the weapon
            Shoot ();
        }

        // If the Fire1 button is being released, disable the muzzle effects.
        if(Input.GetMouseButtonUp(0))
        {
           // Each release hides the effects one at a time, every 0.5 seconds. With 3 effects, the
           // last is hidden after 1.5 seconds.
           StartCoroutine(DisableEffects());
        }
    }

    /// <summary>
    /// The bullet spawns with this transform's rotation and flies along that forward direction.
    /// </summary>
    void Shoot()
    {
        // Player shoot bullet
        Instantiate(bullet, transform.position, transform.rotation);
    }

    

    IEnumerator DisableEffects()
    {
       // To disable the player muzzle flash effect on gun
        for (int i = 0; i < effect.Length; i++)
        {
           yield return new WaitForSeconds(0.5f);
           effect[i].SetActive(false);
        }
    }
}
