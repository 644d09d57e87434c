/*
 * Moves from a menu screen to the Room scene: SceneChange marks the GameManager as outside the
 * main menu and hides the background before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FighttheMonster : MonoBehaviour
{
    public GameObject BackGround;
    public GameManager GameManager;
    GameObject UI;
    // Start is called before the first frame update
    void Start()
    {
       
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    
    }
    public void SceneChange()
    {
        GameManager.NotMainMenu = true;
        BackGround.SetActive(false);
        // Invoke finds leave by its name, so renaming that method stops the load.
        Invoke("leave", 1);
    }
    public void ExitGame()
    {
        Application.Quit();
    }

    void leave()
    { 
      SceneManager.LoadScene("Room");
    }


}
