/*
 * Runs scene changes and menu toggles, each button playing a sound and then starting a coroutine
 * that sets fadeOut, waits one second for the fade and loads a scene asynchronously by build
 * index. Index 0 is the main menu and indexes 1, 2 and 3 are the casual, competitive and insane
 * modes, the same indexes AudioManager uses to choose songs. Start runs in every scene that holds
 * this object: it spawns the environmental stars, and in the main menu it fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public Animator anim;
    public RectTransform OptionsMenu;
    public static LevelManager instance;
    private AudioManager audiomgr;

    public RectTransform WeeklyRewards;

      /// <summary>
      /// Start and Restart buttons for a mode load the same index, so a restart is simply a fresh
      /// load of that scene.
      /// </summary>
      int casual = 1;
      int competitive = 2;
      int insane = 3;
      int mainmenu = 0;

    public GameObject environmentalStars;
    private void Awake()
    {

    }

    void Start()
    {
        Scene currentScene = SceneManager.GetActiveScene();

        Instantiate(environmentalStars, transform.position, Quaternion.identity);

        audiomgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();


        if (currentScene.buildIndex == mainmenu)
        {
            anim.SetBool("fadeIn", true);
            // Starting a coroutine by its string name only finds methods on this behaviour and
            // lets StopCoroutine stop it by name, so renaming Intro or any other coroutine started
            // this way fails only at runtime.
            StartCoroutine("Intro");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenSignUp()
    {
        Application.OpenURL("https://signup.example/form");
    }

    public void OpenWeeklyRewards()
    {
        // Each call flips the panel, with the opening and closing sounds matched to the direction.
        if (WeeklyRewards.gameObject.activeSelf == false)
        {
            audiomgr.Play("UI Button");
            WeeklyRewards.gameObject.SetActive(true);
        }else if (WeeklyRewards.gameObject.activeSelf == true)
        {
            WeeklyRewards.gameObject.SetActive(false);
            audiomgr.Play("UI Back");
        }
    }

    public void ShowLeaderboardFromGameManager()
    {
        GameManager.OnButtonShowLeaderboard();
    }

    public IEnumerator Intro()
    {
        yield return new WaitForSeconds(1f);
        // One second gives the fade-in animation time to play before its flag is cleared.
        anim.SetBool("fadeIn", false);
    }

    public void StartGameButton()
    {
        audiomgr.Play("Select Mode");
        StartCoroutine(StartGameCoroutine());
        Debug.Log("Switching Scenes");
    }

    public IEnumerator StartGameCoroutine()
    {
        anim.SetBool("fadeOut", true);
        // The one-second wait lets the fade-out finish before the load starts.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(casual);
    }

    public void CompetitiveGameButton()
    {
        audiomgr.Play("Select Mode");
        StartCoroutine(CompetitiveGameCoroutine());
        Debug.Log("Switching Scenes");
    }

    public IEnumerator CompetitiveGameCoroutine()
    {
        anim.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(competitive);
    }

    public void InsaneGameButton()
    {
        audiomgr.Play("Select Mode");
        StartCoroutine(InsaneGameCoroutine());
        Debug.Log("Switching Scenes");
    }

    public IEnumerator InsaneGameCoroutine()
    {
        anim.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(insane);
    }

    public void MainMenuButton()
    {
        audiomgr.Play("UI Back");
        StartCoroutine("MainMenuCoroutine");
        Debug.Log("Switching Scenes");
    }

    public IEnumerator MainMenuCoroutine()
    {
        anim.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(mainmenu);
    }

    public void RestartButton()
    {
        audiomgr.Play("Select Mode");
        StartCoroutine("RestartCoroutine");
    }

    public IEnumerator RestartCoroutine()
    {
        anim.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(casual);
    }

    public void CompetitiveRestartButton()
    {
        audiomgr.Play("Select Mode");
        StartCoroutine("CompetitiveRestartCoroutine");
    }

    public IEnumerator CompetitiveRestartCoroutine()
    {
        anim.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(competitive);
    }

    public void InsaneRestartButton()
    {
        audiomgr.Play("Select Mode");
        StartCoroutine("InsaneRestartCoroutine");
    }

    public IEnumerator InsaneRestartCoroutine()
    {
        anim.SetBool("fadeOut", true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(insane);
    }
}
