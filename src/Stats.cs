/*
 * Holds score, level, health, lives and streak for the session. Each frame it first levels up when
 * the score reaches the current threshold, then clamps health to 0..maxHealth. A level-up in scene
 * 1 or 2 adds 5 max health and refills health.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    GameManager gmgr;
    AudioManager audiomgr;

    public int score;

    public int currentLevel;

    public int[] scoreToLevelUp;

    public int currentHealth;
    public int maxHealth;
    public int lives;
    public int streak;


    void Start()
    {
        gmgr = GetComponent<GameManager>();
        audiomgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

        currentHealth = maxHealth;
    }

    void Update()
    {
        ExpUpdate();
        StatLimits();
    }

    void StatLimits()
    {
        if (currentHealth <= 0)
        {
            currentHealth = 0;
        }

        if (currentHealth >= maxHealth)
        {
            currentHealth = maxHealth;
        }
    }
    void ExpUpdate()
    {
        // At most one level is gained per frame. scoreToLevelUp needs an entry for each level up
        // to 19, since it is read before the cap is checked.
        if (score >= scoreToLevelUp[currentLevel] && currentLevel < 19)
        {
            LevelUp();
        }
    }

    void LevelUp()
    {
        currentLevel++;

        if (gmgr.currentScene.buildIndex == 1 || gmgr.currentScene.buildIndex == 2)
        {
            maxHealth += 5;
            currentHealth = maxHealth;

            audiomgr.Play("Level Up");
        }
    }
}
