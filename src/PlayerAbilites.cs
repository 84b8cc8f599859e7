/*
 * Runs three key-bound abilities unlocked by player level: Q spawns a trap and E a grenade object
 * at a spawn point, and F raises PlayerHealth regen for a timed window. A coroutine copies the
 * level from the PlayerLevelUpSystem singleton every 0.2 seconds, so an unlock can lag a level-up
 * slightly. Each ability has its own cooldown timer that Update counts down per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAbilites : MonoBehaviour
{
    private int level;

    // Q, E, F ability objects and parameters 
    [SerializeField] GameObject trap;
    [SerializeField] GameObject grande;

    [SerializeField] Transform spwanLoaction;

    [SerializeField] float Qcooldown;
    [SerializeField] float QcooldownTimer;
    [SerializeField] float Ecooldown;
    [SerializeField] float EcooldownTimer;
    [SerializeField] float Fcooldown;
    [SerializeField] float FcooldownTimer;
    [SerializeField] float FupTime;

    bool usedQ = false;
    bool usedE = false;
    bool usedF = false;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CheckLevel());
    }

    // Update is called once per frame
    void Update()
    {
        // Instantiate Objects When Unlocked 
        if(Input.GetKeyDown(KeyCode.Q))
        {
            // Q needs level 7, E level 12 and F level 20; below that, the key press does nothing.
            if (level >= 7)
            {
                if(QcooldownTimer <=0)
                {
                    Instantiate(trap, spwanLoaction.position, Quaternion.identity);
                    // Reloads the timer; with a Qcooldown of 5, the next trap is possible about
                    // five seconds later, once Update has counted the timer to zero or below.
                    QcooldownTimer = Qcooldown;
                }
            }
        }

        if(Input.GetKeyDown(KeyCode.E))
        {
            if(level >= 12)
            {
                if(EcooldownTimer <=0)
            { 
                Instantiate(grande, spwanLoaction.position, Quaternion.identity);
                EcooldownTimer = Ecooldown;
            }

            }
        }

        if(Input.GetKeyDown(KeyCode.F))
        {
            if(level >= 20)
            {
                if(FcooldownTimer <=0)
                {
                    GetComponent<PlayerHealth>().regen = 100;
                    FcooldownTimer = Fcooldown;
                    // Gives thirty seconds of raised regen, counted down by ResetUlt; pressing F
                    // again after the cooldown restarts the window from 30.
                    FupTime = 30;
                    // One countdown at a time: a running one takes up the new FupTime.
                    if (!usedF)
                    {
                        usedF = true;
                        StartCoroutine(ResetUlt());
                    }
                }

            }

        }

        // Cooldown timers for objects

        if(QcooldownTimer >= 0)
        {
            // Timers stop once negative, so they rest just below zero instead of drifting further
            // down.
            QcooldownTimer -= Time.deltaTime;
        }
        if(EcooldownTimer >= 0)
        {
            EcooldownTimer -= Time.deltaTime;
        }
        if(FcooldownTimer >= 0)
        {
            FcooldownTimer -= Time.deltaTime;
        }

        // Once ResetUlt has driven FupTime below zero, regen goes back to 1 on every frame.
        if(FupTime < 0)
        {
            GetComponent<PlayerHealth>().regen = 1;
        }
    }

    // To detect the current level of the player and unlock the appropraite level
    IEnumerator CheckLevel()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.2f);
            level = PlayerLevelUpSystem.playerLevelUpSystem.level;

        }   
    }

    IEnumerator ResetUlt()
    {
        while(FupTime > 0 && usedF == true)
        {
           yield return null;
           FupTime -= Time.deltaTime;
        }
        usedF = false;
      
    }
}
