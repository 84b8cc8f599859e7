using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    // Player level, player time and score counter
    [SerializeField] PlayerLevelUpSystem pU;
    [SerializeField] GM gm;

    [SerializeField] Text[] uiText;

    // Health UI for Player 
    [SerializeField] Slider healthSlider;
    [SerializeField] PlayerHealth playerHealth;

    private void Start()
    {
        // uiText needs at least three entries: level, time and score, in that order.
        uiText[0].text = "Level: " + pU.level;
        uiText[1].text = "Time: " + gm.time;
        uiText[2].text = "Infected: " + gm.score;

        // Start fills the labels once, so they are correct before the first 0.1 second tick.
        StartCoroutine(UpdateText());
    }
    
    // To update Player level, Player time and score counter 
    IEnumerator UpdateText()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // The level is read from the static instance, not the serialized pU reference.
            uiText[0].text = "Level: " + PlayerLevelUpSystem.playerLevelUpSystem.level;
            uiText[1].text = "Time: " + gm.time;
            uiText[2].text = "Infected: " + gm.score;
            // Health goes straight into the slider, so the slider's range must cover every health
            // value.
            healthSlider.value = playerHealth.health;

        }
            
    }
}
