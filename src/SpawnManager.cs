/*
 * Spawns enemy waves whose size follows the player's level, read from a PlayerLevelUpSystem set in
 * the inspector. One coroutine, started in Start, loops forever: it reads the level, spawns that
 * level's wave at one enemy per second, then yields a frame and reads the level again. Below level
 * 5 no case matches, so the loop only polls once per frame until the level rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{

    [SerializeField] PlayerLevelUpSystem playerLevelUpSystem;
    private int currentLevel;
    [SerializeField] GameObject police;
    [SerializeField] GameObject swat;

    [SerializeField] Transform[] SpwanPoints;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Spawn());
    }

     //Spawn Police and Swat Depending on the Players Level 
    IEnumerator Spawn()
    {
        while(true)
        {
            print("a");
            // The level is read only at the start of each wave, so a level-up during a wave
            // changes the next wave, not the current one.
            currentLevel = playerLevelUpSystem.level;
            switch (currentLevel)
            {
                case 5:
                    yield return new WaitForSeconds(1);
                    // Each enemy goes to a randomly picked spawn point's position; the integer
                    // Random.Range excludes its upper bound, so any index from 0 to Length minus 1
                    // can come up. Every enemy takes the rotation of point 0.
                    Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    break;
                case 6:
                    // Level 6 spawns two police, level 7 three, level 8 four and level 9 five,
                    // with a one-second wait before each enemy.
                    for (int i = 0; i < 2; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }
                    break;
                case 7:
                    for (int i = 0; i < 3; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }

                break;
            case 8:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1);
                    Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                }
                break;
            case 9:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1);
                    Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                }
                break;
            // From level 10, swat follow the police: 5 plus 1 at level 10, 6 plus 2 at 11, and 7
            // plus 3 at 12, so the level 12 wave lasts ten seconds.
            case 10:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1);
                    Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                }
                for (int i = 0; i < 1; i++)
                {
                    yield return new WaitForSeconds(1);
                    Instantiate(swat, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                }
                break;
            case 11:
                    for (int i = 0; i < 6; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    } 
                    for (int i = 0; i < 2; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(swat, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }
                break;
            case 12:
                    for (int i = 0; i < 7; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(swat, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }
                break;
                }
                // All levels above 12 share one wave of 7 police and 5 swat, which takes twelve
                // seconds.
                if(currentLevel > 12)
                {
                    for (int i = 0; i < 7; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(police, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        yield return new WaitForSeconds(1);
                        Instantiate(swat, SpwanPoints[Random.Range(0, SpwanPoints.Length)].position, SpwanPoints[0].rotation);
                    }
                }
                // Waits one frame, so that at levels with no wave the loop cannot spin endlessly
                // within a single frame.
                yield return null;
            }
            
        }
    }
