/*
 * Plays the entrance of a mode-selection screen. animateAllButtons queues staggered iTween fades
 * and scale-ins for every entry of allElements, while a chain of Invokes switches on the Animators
 * of the first three entries 0.1 s apart. Half a second after Start, runActions hands a page
 * constant to gameConfigs.mee and calls a static GPLUS method on an Android Java class.
 * allElements needs at least 13 entries. Entries 0 to 2 each need a child and an Animator, and
 * entries 1 and 2 also need a SpriteRenderer.
 */
using UnityEngine;
using System.Collections;

public class gameModeSelection : MonoBehaviour
{
    public GameObject bg1;
    public Animator _SinglePlayerAnimatior;
    public Animator _MultiPlayerAnimator;
    public Animator _MissionAnimator;
    public AudioClip popsSound;
    AndroidJavaClass jo;
    public GameObject[] allElements;   
    public iTween.EaseType _EaseTypeForBlade = iTween.EaseType.linear;
    float _delay = 1;
    /// <summary>
    /// The tweens are only queued with delays here, so the Animator chain started below runs
    /// alongside them rather than after them.
    /// </summary>
    void Start()
    {
        animateAllButtons();        
        StartCoroutine(_playSounds());
        Invoke("runActions", .5f);

        startSinglePlayerAnimation();
    }

    /// <summary>
    /// Entry 0 gets only its Animator enabled, while entries 1 and 2 also get their SpriteRenderer
    /// enabled. The chain finishes about 0.2 s after Start.
    /// </summary>
    void startSinglePlayerAnimation()
    {
        allElements[0].GetComponent<Animator>().enabled = true;
        Invoke("startMultiplayerAnimation", .1f);
    }

    void startMultiplayerAnimation()
    {       
        allElements[1].GetComponent<SpriteRenderer>().enabled = true;
        allElements[1].GetComponent<Animator>().enabled = true;
        Invoke("StartMissionAnimation", .1f);
    }

    void StartMissionAnimation()
    {       
        allElements[2].GetComponent<SpriteRenderer>().enabled = true;
        allElements[2].GetComponent<Animator>().enabled = true;
    }

    void runActions()
    {
        // Unity's overloaded bool test also treats a destroyed object as absent. Returning here
        // skips the Android call as well.
        if (!gameConfigs.mee)
        {
            return;
        }

        

        gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
        // AndroidJavaClass reaches Java only in an Android player build.
        jo = new AndroidJavaClass("com.example.passmsg.MainActivity");
        jo.CallStatic("GPLUS", "false"); 
    }

    IEnumerator _playSounds()
    {


        yield return new WaitForSeconds(1);
    }



    private void animateAllButtons()
    {
        int i = 0;

        // Starts at 0.5 s and grows by 0.15 s per entry. Entry 12 therefore starts at 0.5 + 12 ×
        // 0.15 = 2.3 s, and the first loop leaves 2.45 s.
        _delay = .5f;
        // The count of 13 is fixed. Entries 0-2 fade their first child, and entries 3-5 fade
        // quickly. Entries 6 and up half-fade and scale in from zero, except when an entry is the
        // array's last, which happens only if the array has exactly 13 entries.
        for (int _elemNum = 0; _elemNum < 13; _elemNum++)
        {
            GameObject _element = allElements[_elemNum];
            if (_elemNum < 3)
            {
                _element = _element.transform.GetChild(0).gameObject;


                // FadeFrom jumps to alpha 0 and tweens back to the current alpha, and easeOutBack
                // overshoots slightly at the end.
                iTween.FadeFrom(_element,

                       iTween.Hash(
                       "a", 0.0f,
                       "time", 0.25f,
                       "delay", _delay,
                       "easetype", iTween.EaseType.easeOutBack));

            }
            else if (_elemNum < 6)
            {
                iTween.FadeFrom(_element,

                       iTween.Hash(
                       "a", 0,
                       "time", 0.15f,
                       "delay", _delay));
            }
            else if (_elemNum < (allElements.Length - 1))
            {

                iTween.FadeFrom(_element,

                       iTween.Hash(
                       "a", 0.5f,
                       "time", 1f,
                       "delay", _delay,
                       "easetype", iTween.EaseType.linear));

                iTween.ScaleFrom(_element,
                    iTween.Hash(
                      "x", 0f,
                      "y", 0f,
                       "time", 1f,
                       "delay", _delay,
						"easetype", iTween.EaseType.easeOutBack));
            }
            else
            {

                iTween.FadeFrom(_element,

                        iTween.Hash(
                        "a", 0,
                        "time", 1f,
                        "delay", _delay,
                        "easetype", iTween.EaseType.linear));

            }

            _delay += .15f;
        }

        // Entries from 13 on start at ten times their scale and shrink back while fading in. The
        // delay carries over from the first loop and rises only after even indices, so 13 and 14
        // start at 2.45 s and 15 and 16 at 2.6 s.
        for (int _elemNum = 13; _elemNum < allElements.Length; _elemNum++)
        {
            GameObject _element = allElements[_elemNum];

            iTween.ScaleFrom(_element,
                    iTween.Hash(
                      "x", 10,
                      "y", 10,
                       "time", 0.25f,
                       "delay", _delay,
                       "easetype", _EaseTypeForBlade));

            iTween.FadeFrom(_element,

                        iTween.Hash(
                        "a", 0,
                        "time", 0.15f,
                        "delay", _delay,
                        "easetype", iTween.EaseType.linear));

            if (_elemNum % 2 == 0)
            {
                _delay += .15f;
            }
        }
        
        
    }
}
