/*
 * Drives the play-time HUD and the game-over screens, and adds a TMP input validator that only
 * admits digits. Each frame UIManager copies score, streak, health and lives from Stats into the
 * UI, and maps Paused onto Time.timeScale; both the revive menu and the pause menu set Paused.
 * When GameManager.dead becomes true, it runs a timed game-over sequence once. That sequence
 * compares the score with a PlayerPrefs high-score key chosen by the scene's build index, then
 * stores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SocialPlatforms;

namespace TMPro
{
    /// <summary>
    /// A digit is inserted at the caret and the caret moves past it. Any other character returns
    /// '\0' and leaves text and pos unchanged.
    /// </summary>
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        //Validation method, where text, pos, and char are inputs
        public override char Validate(ref string text, ref int pos, char ch)
        {
            //if it's between 0 and 9, count the spot as validated 
            if (ch >= '0' && ch <= '9')
            {
                //put the digit in the text at that spot
                text = text.Insert(pos, ch.ToString());
                //advance the position to the next spot 
                pos += 1;
                return ch;
            }
            else
            {
                return '\0';
            }


        }

    }
}
public class UIManager : MonoBehaviour
{
    //TEXT
    public TextMeshProUGUI scoreText;
    public Image currentHealthbar;
    public TextMeshProUGUI livesText;
    public TextMeshProUGUI healthBarText;

    Stats stats;
    GameManager gmgr;
    AudioManager audiomgr;

    [Header("Game Over State [BEGIN]")]
        public Canvas DeathCanvas;

        public Animator ScoreTextAnim;
        public Animator FinalScoreTextAnim;
        public Animator NewHighScoreTextAnim;
        public Animator PreviousHighScoreTextAnim;
        public Animator PreviousHighScoreAnim;

        public TextMeshProUGUI finalScoreText;
        public TextMeshProUGUI previousHighScoreText;

    [Header("Game Over State [END]")]

        [Header("Menus")]
            //MENU
            public RectTransform Menu;
            public RectTransform Options;
            public RectTransform Revive;

            public Button Restart;
            public Button MainMenu;
            public Button Leaderboards;

        //STREAK
        public TextMeshProUGUI streakText;
        public Image streakStar;

        //STREAK EFFECTS
        public GameObject starEffects;
        public GameObject SE;

        //x2
        public TextMeshProUGUI x2text;



    /// <summary>
    /// Written by GameManager's revive flow and by the menu buttons below; Update turns it into
    /// Time.timeScale every frame.
    /// </summary>
    public bool Paused;
    private bool deadAnim;

    void Start()
    {
        stats = GetComponent<Stats>();
        gmgr = GetComponent<GameManager>();
        audiomgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }


    void Update()
    {
        UpdateUI();
        UpdateHealthbar();

        //DEATH
        if(gmgr.dead == true && deadAnim == false)
        {
            // The coroutine sets deadAnim before its first yield, so the guard takes effect within
            // this same frame and the sequence starts only once.
            StartCoroutine("GameOverAnimations");
        }
        else
        {
            scoreText.gameObject.SetActive(true);
        }

        if (Paused == true)
        {
            Time.timeScale = 0;
        }
        else if(Paused == false)
        {
            Time.timeScale = 1;
        }

    }

    void UpdateUI()
    {
        //Writes the text to the UI Canvas
        scoreText.text = ("Score: " +  stats.score);

        //Streaks
        if(stats.streak >= 5)
        {
            // Below a streak of 5 the text is not rewritten, so it keeps whatever it last showed.
            streakText.text = ("" + stats.streak);
        }
    }

    /// <summary>
    /// Bar width eases toward health/max at a rate of 2 * deltaTime, so 12 of 25 settles at an x
    /// scale of 0.48. The color thresholds use integer division. With max 25 they are 12 and 5, so
    /// health 12 matches neither of the first two tests and keeps its color. Health 4 blends toward
    /// yellow and then toward red, and red wins at twice the rate.
    /// </summary>
    void UpdateHealthbar()
    {
        //healtbar
        float healthFraction = ((float)stats.currentHealth / stats.maxHealth);
        Vector3 targetScale = new Vector3(healthFraction, 1, 1);

        currentHealthbar.rectTransform.localScale = Vector3.Lerp(currentHealthbar.rectTransform.localScale, targetScale, 2 * Time.deltaTime);
        healthBarText.text = "HP: " + stats.currentHealth.ToString() + " / " + stats.maxHealth.ToString();

        livesText.text = "x " + stats.lives.ToString();

        if (stats.currentHealth > stats.maxHealth / 2)
        {
            currentHealthbar.color = Color.Lerp(currentHealthbar.color, Color.green, 2 * Time.deltaTime);
        }
        if (stats.currentHealth < stats.maxHealth / 2)
        {
            currentHealthbar.color = Color.Lerp(currentHealthbar.color, Color.yellow, 2 * Time.deltaTime);
        }
        if (stats.currentHealth < stats.maxHealth / 5)
        {
            currentHealthbar.color = Color.Lerp(currentHealthbar.color, Color.red, 4 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Waits use scaled time, so they stall while paused. A new high score is announced only when
    /// the score is strictly above the stored one. The previous best is read and shown before the
    /// save at the end, so the screen shows the old record.
    /// </summary>
    IEnumerator GameOverAnimations()
    {
        audiomgr.Play("Game Over");

        ScoreTextAnim.SetBool("fadeOut", true);
        DeathCanvas.gameObject.SetActive(true);
        deadAnim = true;

        finalScoreText.text = "Score: " + stats.score;
        FinalScoreTextAnim.SetBool("fadeIn", true);

        yield return new WaitForSeconds(0.4f);

        if (stats.score > PlayerPrefs.GetInt("CasualHighScore", 0) && gmgr.currentScene.buildIndex == 1)
        {
            audiomgr.Play("NewHighScore");

            NewHighScoreTextAnim.gameObject.SetActive(true);
            NewHighScoreTextAnim.SetBool("fadeIn", true);
            yield return new WaitForSeconds(0.4f);
        }
        else if (stats.score > PlayerPrefs.GetInt("CompetitiveHighScore", 0) && gmgr.currentScene.buildIndex == 2)
        {
            audiomgr.Play("NewHighScore");

            NewHighScoreTextAnim.gameObject.SetActive(true);
            NewHighScoreTextAnim.SetBool("fadeIn", true);
            yield return new WaitForSeconds(0.4f);
        }
        else if (stats.score > PlayerPrefs.GetInt("InsaneHighScore", 0) && gmgr.currentScene.buildIndex == 3)
        {
            audiomgr.Play("NewHighScore");

            NewHighScoreTextAnim.gameObject.SetActive(true);
            NewHighScoreTextAnim.SetBool("fadeIn", true);
            yield return new WaitForSeconds(0.4f);
        }


        //Show these
        MainMenu.gameObject.SetActive(true);
        Restart.gameObject.SetActive(true);
        Leaderboards.gameObject.SetActive(true);
        PreviousHighScoreTextAnim.gameObject.SetActive(true);
        PreviousHighScoreTextAnim.SetBool("fadeIn", true);
        audiomgr.Play("GameOver PopUp");

        yield return new WaitForSeconds(0.4f);
        audiomgr.Play("GameOver PopUp");
        PreviousHighScoreAnim.gameObject.SetActive(true);

        //GET THE HIGHSCORE STRING
        if (gmgr.currentScene.buildIndex == 1)
        {
            previousHighScoreText.text = PlayerPrefs.GetInt("CasualHighScore", 0).ToString();
        }
        else if (gmgr.currentScene.buildIndex == 2)
        {
            previousHighScoreText.text = PlayerPrefs.GetInt("CompetitiveHighScore", 0).ToString();
        }
        else if (gmgr.currentScene.buildIndex == 3)
        {
            previousHighScoreText.text = PlayerPrefs.GetInt("InsaneHighScore", 0).ToString();
        }


        PreviousHighScoreAnim.SetBool("fadeIn", true);

        yield return new WaitForSeconds(1f);

        // Uses >= so that a score tying the record is still written. Each scene writes only its
        // own key.
        if (stats.score >= PlayerPrefs.GetInt("CasualHighScore", 0) && gmgr.currentScene.buildIndex == 1)
        {
            PlayerPrefs.SetInt("CasualHighScore", stats.score);
        }
        else if (stats.score >= PlayerPrefs.GetInt("CompetitiveHighScore", 0) && gmgr.currentScene.buildIndex == 2)
        {
            PlayerPrefs.SetInt("CompetitiveHighScore", stats.score);
        }
        else if (stats.score >= PlayerPrefs.GetInt("InsaneHighScore", 0) && gmgr.currentScene.buildIndex == 3)
        {
            PlayerPrefs.SetInt("InsaneHighScore", stats.score);
        }

    }


    //MENU
    public void OpenMenu()
    {
        audiomgr.Play("UI Button");
        Menu.gameObject.SetActive(true);
        Paused = true;
    }

    /// <summary>
    /// Swaps the menu panel for the options panel without touching Paused, so the game stays
    /// paused.
    /// </summary>
    public void OpenOptions()
    {
        audiomgr.Play("UI Button");
        Menu.gameObject.SetActive(false);
        Options.gameObject.SetActive(true);
    }
    public void OptionsBack()
    {
        audiomgr.Play("UI Back");
        Options.gameObject.SetActive(false);
        Menu.gameObject.SetActive(true);
    }
    public void MenuBack()
    {
        audiomgr.Play("UI Back");
        Menu.gameObject.SetActive(false);
        Paused = false;
    }

}
