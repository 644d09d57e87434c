/*
 * Goes back to the Calendar scene, switching from the battle music to the default music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackCalendar : MonoBehaviour
{
    public GameObject objDefaultBGM;
    public GameObject objBattleBGM;
    public AudioSource DefaultBGM;
    public AudioSource BattleBGM;


    public void ListClick()
    {
        // The audio objects are looked up on every click, so objects with these names must exist
        // when the button is pressed.
        objDefaultBGM = GameObject.Find("DefaultAudio");
        objBattleBGM = GameObject.Find("BattleAudio");
        DefaultBGM = objDefaultBGM.GetComponent<AudioSource>();
        BattleBGM = objBattleBGM.GetComponent<AudioSource>();
        DefaultBGM.Play();
        BattleBGM.Stop();
        SceneManager.LoadScene("Calendar");
    }
}
