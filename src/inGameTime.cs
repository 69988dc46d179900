/*
 * Drives the in-game night clock: minutes tick up, roll into hours and are shown as a 12-hour time
 * offset by defaulthours. In hard mode, signalled by HardObject being active, a coroutine adds a
 * minute every 4 seconds and enemies are switched on by hour. Two start-time rolls choose which
 * member of each enemy pair comes first. When the displayed hour reaches 7, a scene is loaded
 * according to difficulty, and hour 0 drives the survive text and clears most enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


public class inGameTime : MonoBehaviour
{

    public int mins;
    public int hours;
    public int defaulthours;
    public int displayhours;
    /// <summary>
    /// Static, so every instance shares it and it keeps its value across scene loads; once set to 3
    /// it is not cleared here.
    /// </summary>
    static int difficulty;
    public bool HardCD;
    public float PSFloat;
    public float AWFloat;

    public Transform canvasText;
    public Text clock;

    public GameObject HardObject;
    public GameObject Patrol;
    public GameObject Hunter;
    public GameObject Ventor;
    public GameObject Ambush;
    public GameObject Window;
    public GameObject Contain;
    public GameObject Shadow;
    public GameObject Lights;
    public GameObject SurviveText;

    private void Start()
    {
        // Rolled once in [0, 2]; 1 or more picks one member of each pair for the earlier hour and
        // the other for the later one. For example, PSFloat 1.3 gives Patrol at hour 1 and Shadow
        // at hour 2.
        PSFloat = Random.Range(0f, 2f);
        AWFloat = Random.Range(0f, 2f);
    }

    void Update()
    {
        // At one minute per 4 s in hard mode, an in-game hour lasts 240 s.
        if (mins >= 60)
        {
            hours++;
            mins = 0;
        }

        if(difficulty == 3)
        {
            // HardCD is set before HardTime's first yield, so only one tick is pending at a time.
            if (!HardCD)
            {
                StartCoroutine("HardTime");
            }

            if(hours == 1)
            {
                if(PSFloat >= 1)
                {
                    Patrol.SetActive(true);
                }
                if(PSFloat < 1)
                {
                    Shadow.SetActive(true);
                }
            }
            // Enemies are only switched on here; only the hour 0 block at the end turns them off.
            if(hours == 0)
            {
                Hunter.SetActive(true);
            }
            if(hours == 2)
            {
                Ventor.SetActive(true);
            }
            if(hours == 2)
            {
                if (PSFloat >= 1)
                {
                    Shadow.SetActive(true);
                }
                if (PSFloat < 1)
                {
                    Patrol.SetActive(true);
                }
            }
            if(hours == 1)
            {
                if (AWFloat >= 1)
                {
                    Ambush.SetActive(true);
                }
                if (AWFloat < 1)
                {
                    Window.SetActive(true);
                }
            }
            if (hours == 3)
            {
                if (AWFloat >= 1)
                {
                    Window.SetActive(true);
                }
                if (AWFloat < 1)
                {
                    Ambush.SetActive(true);
                }
            }
        }

        if(hours == 13)
        {
            hours = 1;
        }
        // Uses displayhours from the previous frame, since it is recomputed below; minutes are
        // zero-padded, as in 10:05.
        if(mins < 10)
        {
            clock.text = (displayhours + ":0" + mins);
        }
        if(mins >= 10)
        {
            clock.text = (displayhours + ":" + mins);
        }
        if(HardObject.activeInHierarchy == true)
        {
            difficulty = 3;
        }
        if(difficulty == 3)
        {
            defaulthours = 10;
        }
        // In hard mode, hours 0 shows 10 and hours 3 gives 13, wrapped to 1; hours 9 gives 19,
        // wrapped to 7, which loads the end scene.
        displayhours = hours + defaulthours;
        if(displayhours > 12)
        {
            displayhours -= 12;
        }
        // Difficulties 1 to 3 load scenes 2 to 4 and difficulty 4 loads scene 0; any other value
        // loads nothing.
        if(displayhours == 7)
        {
            if (difficulty == 1)
            {
                SceneManager.LoadScene(2);
            }
            if (difficulty == 2)
            {
                SceneManager.LoadScene(3);
            }
            if (difficulty == 3)
            {
                SceneManager.LoadScene(4);
            }
            if (difficulty == 4)
            {
                SceneManager.LoadScene(0);
            }
        }
        // Lights come on for the last minute of each hour and go off when minutes roll to 0.
        if(mins == 59)
        {
            Lights.SetActive(true);
        }
        if(mins == 0)
        {
            Lights.SetActive(false);
        }
        // SurviveText shows for the first 20 minutes of hour 0, which is 80 s in hard mode.
        if(hours == 0)
        {
            if(mins < 20)
            {
                SurviveText.SetActive(true);
            }
            if (mins >= 20)
            {
                SurviveText.SetActive(false);
            }
        }
        // Hunter is left active.
        if(hours == 0)
        {
            Patrol.SetActive(false);
            Shadow.SetActive(false);
            Ventor.SetActive(false);
            Ambush.SetActive(false);
            Window.SetActive(false);
        }
    }

    IEnumerator HardTime()
    {
        HardCD = true;
        yield return new WaitForSeconds(4);
        mins++;
        HardCD = false;
        StopCoroutine("HardTime");
    }
}
