/*
 * Runs a room's opening dialogue and countdown. Space steps through the intro lines, or hides a
 * single return message when the persistent GameManager says this is not the first visit. Either
 * path shows the pickable objects and starts the timer. While the timer runs, Update drains
 * timeStart, fills the clock image and updates the text. A mid-time message appears once when
 * timeStart drops below timeMid. When time runs out, a closing line is shown, the pickables are
 * hidden and the player is sent to Scenename after Dialoguetime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class ActiveDialogue : MonoBehaviour
{
    public GameObject Dialogue0;
    public GameObject Dialogue1;
    public GameObject Dialogue2;
    public GameObject Dialogue3;
    public GameObject Dialogue4;
    public GameObject DialogueBack;

    public GameManager GameManager;
    public GameObject ObjGameManager;

    public GameObject Timer;
    public Image clockBackground;

    public GameObject pickable;

    public GameObject player;

    public float timeStart;
    public float timeMid;
    /// <summary>
    /// Holds the starting duration, so the clock fill is measured against the full time and not
    /// against what is left.
    /// </summary>
    private float maxtime;
    private float timeLeft;

    public int Dialoguetime;

    public Text textBox;

    bool midActive = true;
    bool NotBackRoom = true;
    public string Scenename;

    bool timerActive = false;
    int DialogueNumber = 0;
    void Start()
    {

        // Both objects are looked up by name, so a "GameManager" object must already exist when
        // this Start runs. Its NotFristRoom flag switches straight to the return dialogue.
        ObjGameManager = GameObject.Find("GameManager");
        GameManager = ObjGameManager.GetComponent<GameManager>();
        if (GameManager.NotFristRoom == true) { ReturnRoom(); }

        player = GameObject.Find("player");

        textBox.text = timeStart.ToString("F2");
        // Captured before any countdown. For example, timeStart 30 and maxtime 30: after 15
        // seconds timeLeft is 15 / 30 = 0.5 and the clock fill is 1 - 0.5 = 0.5.
        maxtime = timeStart;
    }



    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (NotBackRoom == true)
            {
                switch (DialogueNumber)
                {
                    case 0:
                        Dialogue0.SetActive(false);
                        Dialogue1.SetActive(true);
                        DialogueNumber = 1;
                        break;
                    case 1:
                        Dialogue1.SetActive(false);
                        Dialogue2.SetActive(true);
                        DialogueNumber = 2;
                        break;
                    case 2:
                        Dialogue2.SetActive(false);
                        pickable.SetActive(true);
                        DialogueNumber = 3;
                        timerActive = true;
                        break;
                    case 3:
                        break;
                    default:
                        break;

                }
            }
            else
            {
                DialogueBack.SetActive(false);
                timerActive = true;
                pickable.SetActive(true);
            }

        }
        
        if (timerActive == true)
        {
            Timer.SetActive(true);
            timeStart -= Time.deltaTime;
            timeLeft = timeStart / maxtime; ;
            clockBackground.fillAmount = 1.0f - timeLeft;
            textBox.text = timeStart.ToString("F2");
        }

        // This check runs every frame whether or not the timer is active, but timeStart only falls
        // while the timer runs. midActive limits Dialogue3 to one showing, which Stop hides after
        // Dialoguetime seconds.
        if (timeStart < timeMid && midActive)
        {
            Dialogue3.SetActive(true);
            Invoke("Stop", Dialoguetime);
            midActive = false;

        }
        // Runs once: clearing timerActive below keeps leave from being invoked again.
        if (timerActive && timeStart < 0.01)
        {
            Dialogue4.SetActive(true);
            pickable.SetActive(false);
            Invoke("leave", Dialoguetime);
            timerActive = false;
            Timer.SetActive(false);

        }
    }
    void Stop()
    {
        Dialogue3.SetActive(false);
    }
    void leave()
    {
        // After the scene load, the player found in Start is put back at the origin with zero
        // rotation.
        SceneManager.LoadScene(Scenename);

        player.transform.position = new Vector3(0, 0, 0);
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void ReturnRoom()
    {
        // Sets up the return path: the first intro line is swapped for the return message, and
        // Update's else branch handles Space from then on.
        Dialogue0.SetActive(false);
        DialogueBack.SetActive(true);
        NotBackRoom = false;
    }
}
