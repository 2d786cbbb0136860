/*
 * Turns left mouse clicks into actions on the tagged object under the cursor and runs a timed
 * double-score power-up. Each frame, Update ignores clicks while paused or at exactly zero health,
 * then counts down the power timer. That timer sets the flag PopABubble reads to pick normal or
 * doubled bubble pops, and it also toggles the x2 text. Stats and UIManager must be on this
 * GameObject.
 */
using UnityEngine;

public class PopBubble : MonoBehaviour
{
    private Stats stats;
    private UIManager uimgr;
    private AudioManager audiomgr;

    public bool doubleScoreMult;
    public float currentPowerTime;
    public float TimeUntilPowerFinish;
    // Start is called before the first frame update
    void Start()
    {
        stats = GetComponent<Stats>();
        uimgr = GetComponent<UIManager>();
        audiomgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if(uimgr.Paused) { }
            else if(stats.currentHealth == 0) { }
            else 
            {
                PopABubble();
            }
        }

        // The flag is derived from the timer every frame, so setting currentPowerTime alone starts
        // the power-up; once it reaches zero or below it is clamped to 0.
        if(currentPowerTime > 0)
        {
            currentPowerTime -= Time.deltaTime;
            doubleScoreMult = true;
        }
        else
        {
            currentPowerTime = 0;
            doubleScoreMult = false;
        }

        if (doubleScoreMult)
        {
            if (uimgr.x2text)
            {
                uimgr.x2text.gameObject.SetActive(true);
            }
        }
        else
        {
            if (uimgr.x2text)
            {
                uimgr.x2text.gameObject.SetActive(false);
            }
        }
    }

    private void PopABubble()
    {
        // A ray with zero direction hits only the collider containing the clicked world point.
        RaycastHit2D dart = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if(dart.collider != null)
        {
            
            if(dart.collider.gameObject.tag == "Bubble")
            {
                if (!doubleScoreMult)
                {
                    dart.collider.gameObject.GetComponent<Bubble>().BubblePop();
                }
                else if(doubleScoreMult)
                {
                    dart.collider.gameObject.GetComponent<Bubble>().BubblePopx2();
                }
                
                    
            }

            if(dart.collider.gameObject.tag == "Heal")
            {
                stats.currentHealth += dart.collider.gameObject.GetComponent<Bubble>().value;
                Destroy(dart.collider.gameObject);
                audiomgr.Play("Heal");
            }

            if (dart.collider.gameObject.tag == "Multiplier")
            {
                // Integer Random.Range excludes the maximum, giving 10 to 29 whole seconds, and it
                // replaces any time left rather than adding to it.
                currentPowerTime = Random.Range(10, 30);
                audiomgr.Play("x2sfx");
                Destroy(dart.collider.gameObject);
            }

            if(dart.collider.gameObject.tag == "Bomb")
            {
                // Pop all Bubbles

                GameObject[] bubbles = GameObject.FindGameObjectsWithTag("Bubble");

                // Bomb pops always use the normal BubblePop, even while double score is active.
                foreach(GameObject b in bubbles)
                {
                    b.GetComponent<Bubble>().BubblePop();
                }
                audiomgr.Play("Bomb");
                Destroy(dart.collider.gameObject);
            }
        }
    }
}
