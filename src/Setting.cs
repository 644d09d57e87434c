/*
 * Opens and closes a settings panel, by Escape or by direct calls, and pauses the game with
 * timeScale 0 while it is open; SettingClose decides which one the next Escape does. BackMainScene
 * resets the GameManager, loads the main menu, removes a leftover object, restores the default
 * audio and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Setting : MonoBehaviour
{
    public UnityEngine.UI.Slider volumeslider;
    public GameObject setting;
    public GameManager GameManager;
    public GameObject SettingButton;
    public bool SettingClose = true;
     GameObject UI;

     GameObject remainpresent;
     AudioHolder audioHolder;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(SettingClose == true)
            {
              OpenSetting();
            }
            else Close();
        }
    }

    public void Close()
    {

        setting.SetActive(false);

        // Restores normal time, so the game resumes after the pause set in OpenSetting.
        Time.timeScale = 1;
        SettingClose = true;
     
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void BackMainScene()
    {
        GameManager.Calendar = 0;
        GameManager.NotMainMenu = false;
      SceneManager.LoadScene("Main menu");
       // LoadScene only takes effect on the next frame, so this Find still searches the current
       // scene.
       remainpresent = GameObject.Find("remain present");
        if(remainpresent != null) Destroy(GameObject.Find("remain present"));
        audioHolder = GameObject.Find("AudioHolder").GetComponent<AudioHolder>();
     
       audioHolder.UseDefaultAudio();
       GameManager.SetFristRoom();
       SettingButton.SetActive(false);
       Time.timeScale = 1;
    }

    public void OpenSetting()
    {
        setting.SetActive(true);
        if (GameManager.NotMainMenu == true)
        {
            // The settings button is only turned on outside the main menu; BackMainScene turns it
            // off.
            SettingButton.SetActive(true);
    
        }
        Time.timeScale = 0;
        SettingClose = false;
       
    }
}
