/*
 * Runs one play session: a two-second intro fade, then timed random spawning of bubbles and
 * power-ups inside the visible area, then revive-or-die handling once health reaches zero. Update
 * reads Stats for level, health and lives, and the active scene's build index picks the rules:
 * index 1 offers a revive while lives remain, indexes 2 and 3 end at once, and index 3 gets no
 * power-ups. Die posts the score to that scene's leaderboard and sets dead, which halts spawning
 * here and which UIManager watches to start its game-over sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Both are fetched with GetComponent in Start, so Stats and UIManager must sit on this same
    /// GameObject.
    /// </summary>
    Stats stats;
    UIManager uimgr;

    [Header("Spawning Times")]
    public float[] MinTimePerSpawn;
    /// <summary>
    /// Together with MinTimePerSpawn this is indexed by stats.currentLevel, so both arrays need an
    /// entry for every level the player can reach.
    /// </summary>
    public float[] MaxTimePerSpawn;
    /// <summary>
    /// Counts down in seconds and spawns on reaching zero or below, so its Inspector value sets the
    /// delay before the first bubble after the intro.
    /// </summary>
    public float TimeUntilNextSpawn;

    public float MinTimePerPowerSpawn;
    public float MaxTimePerPowerSpawn;
    public float TimeUntilNextPowerSpawn;

    [Header("Prefabs")]
    public GameObject[] Bubbles;
    public GameObject[] PowerUps;

    /// <summary>
    /// World position of the top-right screen corner; spawns mirror it about the origin and stay
    /// one unit inside each edge.
    /// </summary>
    Vector2 screenBounds;
    public bool intro = true;

    [Header("Game States")]
    public Animator anim;
    /// <summary>
    /// Every check in Update requires this to be false, so once Die sets it, spawning stops and
    /// neither Die nor the revive menu runs again.
    /// </summary>
    public bool dead;
    /// <summary>
    /// Captured once in Start; Stats and UIManager also read its build index to pick scene rules.
    /// </summary>
    public Scene currentScene;

    void Start()
    {
        anim.SetBool("fadeOut", false);
        anim.SetBool("fadeIn", true);
        stats = GetComponent<Stats>();
        uimgr = GetComponent<UIManager>();

        screenBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
        StartCoroutine("GameStart");

        currentScene = SceneManager.GetActiveScene();
    }
    /// <summary>
    /// Spawn timers subtract Time.deltaTime, so they freeze while Paused holds timeScale at 0,
    /// though this method still runs. In scene 1, zero health with at least one life left opens the
    /// revive menu, and with no lives it calls Die; scenes 2 and 3 always call Die. Health stays at
    /// zero while the menu is up, so OpenReviveMenu is called again every frame until a button
    /// answers.
    /// </summary>
    void Update()
    {
    
        //Bubble Spawning
        if (!intro && !dead) { SpawnTimeControl(); }

        //Power-up Spawning
        if (!intro && !dead && currentScene.buildIndex != 3) { SpawnTimePowerUp(); }

        //Revive Menu or Die
        if (!dead && stats.currentHealth == 0 && currentScene.buildIndex == 1 && stats.lives >= 1) { OpenReviveMenu(); }
        else if (!dead && stats.currentHealth == 0 && currentScene.buildIndex == 1 && stats.lives == 0) { Die(); }

        //Die Only
        if (!dead && stats.currentHealth == 0 && currentScene.buildIndex == 2) { Die(); }
        if (!dead && stats.currentHealth == 0 && currentScene.buildIndex == 3) { Die(); }

    }

    //REVIVE
    public void OpenReviveMenu()
    {
        uimgr.Revive.gameObject.SetActive(true);
        uimgr.Paused = true;
    }

    /// <summary>
    /// Both divisions are integer division before RoundToInt, so they round down: maxHealth 25
    /// gives health 12, and a score of 123 loses 24 to end at 99. Health above zero stops Update
    /// from reopening the menu.
    /// </summary>
    public void YesRevive()
    {
        //lose a life
        uimgr.Revive.gameObject.SetActive(false);
        stats.lives--;
        stats.currentHealth = Mathf.RoundToInt(stats.maxHealth / 2);
        //Half health
        //Lose minimal points
        stats.score -= Mathf.RoundToInt(stats.score / 5);
        uimgr.Paused = false;
    }
    /// <summary>
    /// Clearing Paused first restores Time.timeScale to 1, which the WaitForSeconds steps in the
    /// game-over coroutine need in order to advance.
    /// </summary>
    public void NoRevive()
    {
        //close menu
        uimgr.Revive.gameObject.SetActive(false);
        uimgr.Paused = false;
        Die();
    }

    //SPAWNING
    IEnumerator GameStart()
    {
        yield return new WaitForSeconds(2);
        anim.SetBool("fadeIn", false);
        intro = false;
    }
    /// <summary>
    /// When the countdown is at or below zero, this draws the next wait from the current level's
    /// bounds and spawns in the same frame. For example, bounds of 1 and 3 give a next wait
    /// anywhere from 1 to 3 seconds.
    /// </summary>
    void SpawnTimeControl()
    {
        if (TimeUntilNextSpawn > 0)
        {
            TimeUntilNextSpawn -= Time.deltaTime;
            return;
        }
        else
        {
            TimeUntilNextSpawn = Random.Range(MinTimePerSpawn[stats.currentLevel], MaxTimePerSpawn[stats.currentLevel]);

            Spawn();
        }
    }

    void SpawnTimePowerUp()
    {
        if (TimeUntilNextPowerSpawn > 0)
        {
            TimeUntilNextPowerSpawn -= Time.deltaTime;
            return;
        }
        else
        {
            TimeUntilNextPowerSpawn = Random.Range(MinTimePerPowerSpawn, MaxTimePerPowerSpawn);

            SpawnPowerUp();
        }
    }

    void SpawnPowerUp()
    {
        // The int overload of Random.Range excludes its upper bound, so any PowerUps entry can be
        // picked.
        Instantiate(PowerUps[Random.Range(0, PowerUps.Length)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
    }
    /// <summary>
    /// Level n draws from the first n Bubbles prefabs, capped at seven from level 7 on, because
    /// Random.Range(0, n) returns 0 to n-1. Level 1 therefore always gets Bubbles[0]. A level of 0
    /// or above 19 matches no case, so nothing spawns, although the timer still resets.
    /// </summary>
    void Spawn()
    {
        switch (stats.currentLevel)
        {
            case 1:
                Instantiate(Bubbles[0], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 2:
                Instantiate(Bubbles[Random.Range(0, 2)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 3:
                Instantiate(Bubbles[Random.Range(0, 3)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 4:
                Instantiate(Bubbles[Random.Range(0, 4)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 5:
                Instantiate(Bubbles[Random.Range(0, 5)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 6:
                Instantiate(Bubbles[Random.Range(0, 6)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 7:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 8:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 9:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 10:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 11:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 12:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 13:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 14:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 15:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 16:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 17:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 18:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;
            case 19:
                Instantiate(Bubbles[Random.Range(0, 7)], new Vector2(Random.Range(-screenBounds.x + 1, screenBounds.x - 1), Random.Range(-screenBounds.y + 1, screenBounds.y - 1)), Quaternion.identity);
                break;


        }
    }

    /// <summary>
    /// The score is posted before dead is set, so the leaderboard receives the score as it stands
    /// at death.
    /// </summary>
    void Die()
    {
        GameFinishedPostToLeaderboard();
        dead = true;
    }

    //LEADERBOARD
    public void GameFinishedPostToLeaderboard()
    {
        // Build index 1 posts to the casual board, 2 to competitive and 3 to insane, and any other
        // index posts nothing. A zero score is logged and skipped. The int score is parsed from
        // its string form into a long for the posting call.
        if (currentScene.buildIndex == 1)
        {
            Debug.Log("Posting score to leaderboard");

            if (stats.score == 0)
            {
                Debug.Log("Error 221 gmgr");
                return;
            }

            if (long.TryParse(stats.score.ToString(), out long fromString))
            {
                PlayGamesController.PostToCasualLeaderboard(fromString);

            }
            else
            {
                Debug.Log("Error 235 gmgr");
            }

        }
        else if (currentScene.buildIndex == 2)
        {
            Debug.Log("Posting score to leaderboard");

            if (stats.score == 0)
            {
                Debug.Log("Error 221 gmgr");
                return;
            }

            if (long.TryParse(stats.score.ToString(), out long fromString))
            {
                PlayGamesController.PostToCompetitiveLeaderboard(fromString);

            }
            else
            {
                Debug.Log("Error 235 gmgr");
            }
        }

        
        else if (currentScene.buildIndex == 3)
        {
            Debug.Log("Posting score to leaderboard");

            if (stats.score == 0)
            {
                Debug.Log("Error 221 gmgr");
                return;
            }

            if (long.TryParse(stats.score.ToString(), out long fromString))
            {
                PlayGamesController.PostToInsaneLeaderboard(fromString);

            }
            else
            {
                Debug.Log("Error 235 gmgr");
            }

        }

    }

    public static void OnButtonShowLeaderboard()
    {  PlayGamesController.ShowCompetitiveLeaderboardUI();     }
    public void OnButtonShowCasualLeaderboard()
    {   PlayGamesController.ShowCasualLeaderboardUI();   }

    public void OnButtonShowInsaneLeaderboard()
    { PlayGamesController.ShowInsaneLeaderboardUI();    }






}
