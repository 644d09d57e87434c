/*
 * Controls the opening exchange of a battle and its short action popups. The action and end-round
 * buttons are hidden shortly after start. Once both the lecture trigger and the student trigger
 * have fired, in either order, the first lecture line appears four seconds later. Space then steps
 * through three lines. The last step calls setpage, which shows the health bars, action buttons
 * and end-round button. Each action method shows its popup and hides it 1.75 seconds later.
 */
using UnityEngine;

public class BattleDialogue : MonoBehaviour
{
    public GameObject Lecture1;
    public GameObject Student1;
    public GameObject Lecture2;

    public GameObject Takenotes;
    public GameObject Mathtest;
    public GameObject Homework;
    public GameObject Teaching;

    public GameObject healthbar1;
    public GameObject healthbar2;

    public GameObject actionbutton1;
    public GameObject actionbutton2;
    public GameObject actionbutton3;
    public GameObject actionbutton4;
    public GameObject actionbutton5;
    public GameObject actionbutton6;

    public GameObject endroundButton;

    int DialogueNumber = 0;

    public bool isDialogueActive = false;

    public bool Lectrigger;
    public bool Stutrigger;

    void Start()
    {
        // Hidden 0.1 seconds after start; they stay hidden until setpage shows them again when the
        // dialogue ends.
        Invoke("closeButton", 0.1f);
    }

    void Update()
    {
        // Both flags must be set, by DialogueLecTrigger and DialogueStuTrigger. Clearing them in
        // the same frame schedules only one SetLecture1 per pair of triggers.
        if (Lectrigger && Stutrigger)
        {
            Invoke("SetLecture1", 4f);
            Lectrigger = false;
            Stutrigger = false;
        }

        if (Input.GetKeyDown(KeyCode.Space) && isDialogueActive == true)
        {
            // Space only counts once SetLecture1 has set isDialogueActive. The steps go lecture 1,
            // then student 1, then lecture 2, then the battle page, and step 3 ignores later
            // presses.
            switch (DialogueNumber)
            {
                case 0:
                    Lecture1.SetActive(false);
                    Student1.SetActive(true);
                    DialogueNumber = 1;
                    break;
                case 1:
                    Student1.SetActive(false);
                    Lecture2.SetActive(true);
                    DialogueNumber = 2;
                    break;
                case 2:
                    Lecture2.SetActive(false);
                    setpage();
                    DialogueNumber = 3;
                    break;
                case 3:
                    break;
                default:
                    break;

            }
        }
    }

    public void DialogueLecTrigger()
    {
        Lectrigger = true;
    }
    public void DialogueStuTrigger()
    {
        Stutrigger = true;
    }
    void SetLecture1()
    {
        Lecture1.SetActive(true);
        isDialogueActive = true;
    }

    public void takenotes()
    {
        // Every call schedules its own close, so a second call within 1.75 seconds hides the popup
        // at the time the first call set.
        Takenotes.SetActive(true);
        Invoke("Closetakenotes", 1.75f);
    }

    public void Closetakenotes()
    {
        Takenotes.SetActive(false);
    }

    public void mathtest()
    {
        Mathtest.SetActive(true);
        Invoke("Closemathtest", 1.75f);
    }

    public void Closemathtest()
    {
        Mathtest.SetActive(false);
    }

    public void homework()
    {
        Homework.SetActive(true);
        Invoke("Closehomework", 1.75f);
    }

    public void Closehomework()
    {
        Homework.SetActive(false);
    }

    public void teaching()
    {
        Teaching.SetActive(true);
        Invoke("Closeteaching", 1.75f);
    }

    public void Closeteaching()
    {
        Teaching.SetActive(false);
    }

    public void setpage()
    {
        healthbar1.SetActive(true);
        healthbar2.SetActive(true);
        actionbutton1.SetActive(true);
        actionbutton2.SetActive(true);
        actionbutton3.SetActive(true);
        actionbutton4.SetActive(true);
        actionbutton5.SetActive(true);
        actionbutton6.SetActive(true);
        endroundButton.SetActive(true);
    }

    public void closeButton()
    {
        actionbutton1.SetActive(false);
        actionbutton2.SetActive(false);
        actionbutton3.SetActive(false);
        actionbutton4.SetActive(false);
        actionbutton5.SetActive(false);
        actionbutton6.SetActive(false);
        endroundButton.SetActive(false);
    }
}
