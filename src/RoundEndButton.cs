/*
 * Ends a round when its button is clicked. It lets the CombatHandler resolve the round, then
 * triggers lecTriger and stuTriger animations with a sound right away and again three seconds
 * later. Each step's outcome is chosen by whether damage is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundEndButton : MonoBehaviour
{
    public CombatHandler combatHandler;
    private Button button;

    public LecTriger lecTriger;
    public StuTriger stuTriger;
    public GameObject objHitsound1;
    public GameObject objHitsound2;
    public GameObject objHitsound3;
    public GameObject objHitsound4;

    public AudioSource Hitsound1; 
    public AudioSource Hitsound2; 
    public AudioSource Hitsound3; 
    public AudioSource Hitsound4;

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(EndRound);
        // Sound sources are found by object name at Start. Hitsound3 and Hitsound4 come from
        // "Soundeffect (4)" and "Soundeffect (5)".
        objHitsound1 = GameObject.Find("Soundeffect (1)");objHitsound2 = GameObject.Find("Soundeffect (2)");objHitsound3 = GameObject.Find("Soundeffect (4)");objHitsound4 = GameObject.Find("Soundeffect (5)");
        Hitsound1 = objHitsound1.GetComponent<AudioSource>();
        Hitsound2 = objHitsound2.GetComponent<AudioSource>();
        Hitsound3 = objHitsound3.GetComponent<AudioSource>();
        Hitsound4 = objHitsound4.GetComponent<AudioSource>();
    }

    void EndRound()
    {
        if (combatHandler != null)
        {
            combatHandler.EndRound();  // 调用 EndRound 方法
        }

        LecAction();
        // Invoke finds StuAction by its name string, so renaming that method breaks the delayed
        // call. Each click schedules its own call.
        Invoke("StuAction",3f);



    }

    void LecAction()
    {
        // If playerDamageLeft is above zero, stuTriger plays Hit with Hitsound1. If it is zero or
        // less, stuTriger plays Defend with Hitsound4.
        if(combatHandler.playerDamageLeft > 0)
        {
            lecTriger.attack();
            stuTriger.Hit();
            Hitsound1.Play();
        }
        else
        {
            lecTriger.attack(); 
            stuTriger.Defend();
            Hitsound4.Play();
        }
    }

    void StuAction()
    {
        // The same choice is made with enemyDamageLeft, and here lecTriger takes the Hit or
        // Defend.
        if(combatHandler.enemyDamageLeft > 0)
        {
            stuTriger.attack();
            lecTriger.Hit();
            Hitsound2.Play();
        }
        else
        {
            stuTriger.attack();
            lecTriger.Defend();
            Hitsound3.Play();
        }


    }
}
