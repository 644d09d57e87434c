/*
 * Handles a calendar button. It switches to the battle music, loads the scene named in Scenename,
 * and records a matching scene index on the InventoryController found on the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CalenderButton : MonoBehaviour
{
    public string Scenename;

    public InventoryController inventoryController;

    public GameObject ObjInventoryController;


    public GameObject objDefaultBGM;
    public GameObject objBattleBGM;
    public AudioSource DefaultBGM;
    public AudioSource BattleBGM;
    void Start()
    {


        // This is looked up once by name at Start, so an object named "Main Camera" carrying an
        // InventoryController must exist by then.
        ObjInventoryController = GameObject.Find("Main Camera");
        inventoryController = ObjInventoryController.GetComponent<InventoryController>();

    }


    public void ListClick()
    {
        objDefaultBGM = GameObject.Find("DefaultAudio");
        objBattleBGM = GameObject.Find("BattleAudio");
        DefaultBGM = objDefaultBGM.GetComponent<AudioSource>();
        BattleBGM = objBattleBGM.GetComponent<AudioSource>();
        DefaultBGM.Stop();
        BattleBGM.Play();
        // LoadScene finishes on a later frame, so the lines below still run and set the index
        // before the new scene replaces this one.
        SceneManager.LoadScene(Scenename);
        // Math maps to 5, PE to 6, English to 7, and any other name to 3. Names are matched
        // exactly, including case.
        if (Scenename == "Math")
            inventoryController.targetSceneIndex = 5;
        else if (Scenename == "PE")
        {
            inventoryController.targetSceneIndex = 6;
        }
        else if (Scenename == "English")
        {
            inventoryController.targetSceneIndex = 7;
        }
        else
        {
            inventoryController.targetSceneIndex = 3;
        }


    }

}
