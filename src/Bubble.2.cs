using UnityEngine;

public class Bubble : MonoBehaviour
{
    private UIManager uimgr;
    public int value;

    public Renderer myRend;

    public string poolTag;

    private void OnEnable()
    {
        if(uimgr == null)
            uimgr = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
        if(myRend == null)
            myRend = gameObject.GetComponent<Renderer>();
    }

    /// <summary>
    /// Order matters: scoring and spawning the pop effect read this bubble's position before it is
    /// deactivated and returned to the pool.
    /// </summary>
    public void BubblePop()
    {
        uimgr.AddScore(value);
        uimgr.AddScoreMult();
        ObjectPooler.Instance.SpawnFromPool(poolTag, transform.position, Quaternion.identity);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as BubblePop but scores twice value; callers choose this while the x2 multiplier runs.
    /// </summary>
    public void BubblePopx2()
    {
        uimgr.AddScore(value * 2);
        uimgr.AddScoreMult();
        ObjectPooler.Instance.SpawnFromPool(poolTag, transform.position, Quaternion.identity);
        this.gameObject.SetActive(false);
    }
}
