using UnityEngine;

public class PlayerLevelUpSystem : MonoBehaviour
{
    // totla player level and ints to keep track of levels

    public static PlayerLevelUpSystem playerLevelUpSystem;

    GM gameManager;
    public int level;
    int scoreThreshold = 20;
    // Start is called before the first frame update
    void Start()
    {
        // Other scripts read the level through this static instance, so it must exist before they
        // poll it.
        playerLevelUpSystem = this;
    }

    // Player level up when the score reaches the next threshold, which then doubles
    void Update()
    {
       // The score must equal the threshold exactly. The threshold then doubles, giving 20, 40,
       // 80, 160 and so on.
       if(GM.gm.score == scoreThreshold)
        {
            playerLevelUpSystem.level++;
            scoreThreshold += scoreThreshold;
        }
    }
}
