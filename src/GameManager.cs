/*
 * Keeps one GameManager alive across scenes, using the same tag check. Its flags are read by other
 * scripts, for example ActiveDialogue's first-room check.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public bool NotMainMenu = false;
    public bool NotFristRoom = false;

    public int Calendar = 0;
    private void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else { DontDestroyOnLoad(gameObject); }
    }

    public void SetNotFristRoom()
    {
        NotFristRoom = true;
    }
    public void SetFristRoom()
    {
        NotFristRoom = false;
    }
}
