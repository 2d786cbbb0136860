/*
 * Toggles the main menu and options panels, playing a button sound on open and a back sound on
 * close. OpenOptions and OptionsBack each swap the two panels, so only one of them is shown at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public RectTransform Menu;
    public RectTransform Options;

    private AudioManager audiomgr;

    // Start is called before the first frame update
    void Start()
    {
        audiomgr = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OpenMenu()
    {
        audiomgr.Play("UI Button");
        Menu.gameObject.SetActive(true);
    }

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
    }
}
