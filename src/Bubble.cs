/*
 * Scores a bubble when it is popped and charges health when it expires, sharing score, streak and
 * health through the Stats on the GameManager-tagged object. Start schedules BubbleDie after
 * TimeOnScreen seconds; a pop destroys the bubble first, which cancels that pending Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bubble : MonoBehaviour
{
    public int value;
    public float TimeOnScreen;

    Stats stats;
    UIManager uimgr;

    public GameObject[] PopEffect;
    PopBubble pop;

    AudioManager audiomgr;

    void Start()
    {
        stats = GameObject.FindGameObjectWithTag("GameManager").GetComponent<Stats>();
        audiomgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        uimgr = stats.GetComponent<UIManager>();

        pop = stats.GetComponent<PopBubble>();

        Invoke("BubbleDie", TimeOnScreen);
    }

    void Update()
    {
    }

    public void BubblePop()
    {
        audiomgr.Play("Pop");
        stats.score += value;
        stats.streak += 1;

        // Equality fires once per run, at the fifth pop in a row; the effect is kept in uimgr.SE
        // so that a miss can destroy it.
        if (stats.streak == 5)
        {
            uimgr.SE = Instantiate(uimgr.starEffects, new Vector3(-2.5f, 4.6f, -3f), Quaternion.identity);
            uimgr.streakStar.gameObject.SetActive(true);
        }

        // Runs on the UIManager, as this bubble is destroyed below and its coroutines with it.
        uimgr.StartCoroutine(StreakBounce());

        // Random.Range with ints excludes the maximum, so any index from 0 to Length-1 can come
        // up; each effect is destroyed after 3 seconds.
        Destroy(Instantiate(PopEffect[Random.Range(0, PopEffect.Length)], transform.position, Quaternion.identity), 3f);

        Destroy(gameObject);
    }

    public void BubblePopx2()
    {
        audiomgr.Play("Pop");
        stats.score += value * 2;
        stats.streak += 1;

        if (stats.streak == 5)
        {
            uimgr.SE = Instantiate(uimgr.starEffects, new Vector3(-2.5f, 4.6f, -3f), Quaternion.identity);
            uimgr.streakStar.gameObject.SetActive(true);
        }

        Destroy(Instantiate(PopEffect[Random.Range(0, PopEffect.Length)], transform.position, Quaternion.identity), 3f);

        Destroy(gameObject);
    }

    void BubbleDie()
    {
        if (gameObject.tag == "Heal")
        {
            Destroy(Instantiate(PopEffect[Random.Range(0, PopEffect.Length)], transform.position, Quaternion.identity), 3f);

            Destroy(gameObject);
        }
        else
        {
            // For example, value 3 with health 10 leaves 7; the miss also clears the streak, its
            // star effect and its star icon.
            stats.currentHealth -= value;
            stats.streak = 0;
            audiomgr.Play("Miss Bubble");

            Destroy(uimgr.SE);

            uimgr.streakStar.gameObject.SetActive(false);

            Destroy(gameObject);
        }
    }

    public IEnumerator StreakBounce()
    {
        uimgr.streakText.GetComponent<Animator>().SetTrigger("Bounce");
        yield return new WaitForSeconds(0.1f);
        // Clearing the trigger after 0.1 seconds keeps an unconsumed Bounce from firing later.
        uimgr.streakText.GetComponent<Animator>().ResetTrigger("Bounce");
    }
}
