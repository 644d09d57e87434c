/*
 * Enables one calendar button according to GameManager.Calendar, and each button's handler
 * advances that counter. The buttons therefore open in turn: Math, PE, LunchBreak, English.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalenderControl : MonoBehaviour
{
    public GameManager manager;
    public Button Math;
    public Button PE;
    public Button LunchBreak;
    public Button English;

    void Start()
    {
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Values 0 to 3 each enable exactly one button. Any other value, such as the 4 set by
        // onEnglish, leaves every button as it was set in the scene.
        switch (manager.Calendar)
        {
            case 0:
                Math.interactable = true;
                PE.interactable = false;
                LunchBreak.interactable = false;
                English.interactable = false;
           
                break;
            case 1:
                Math.interactable = false;
                PE.interactable = true;
                LunchBreak.interactable = false;
                English.interactable = false;
             
                break;
            case 2:
                Math.interactable = false;
                PE.interactable = false;
                LunchBreak.interactable = true;
                English.interactable = false;
             
                break;
            case 3:
                Math.interactable = false;
                PE.interactable = false;
                LunchBreak.interactable = false;
                English.interactable = true;
             break;
        }
    }

    /// <summary>
    /// Example: with Calendar at 0 only Math is enabled. Clicking it sets 1, so the next time this
    /// scene starts only PE is enabled.
    /// </summary>
    public void onMath()
    {
        manager.Calendar = 1;
    }
    public void onPE()
    {
        manager.Calendar = 2;
    }
    public void onLunch()
    {
        manager.Calendar = 3;
    }
    public void onEnglish()
    {
        manager.Calendar = 4;
    }

}
