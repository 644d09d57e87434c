/*
 * On click, loads the scene named in Scenename, places the object named "player" at (-5, 0, 5)
 * turned 159 degrees about Y, and calls GameManager.SetNotFristRoom.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


    public class Scenesbutten : MonoBehaviour
    {

    
        public string Scenename;
        public GameObject player;
        public GameManager GameManager;
        public GameObject ObjGameManager;

        void Start()
        {
            ObjGameManager = GameObject.Find("GameManager");
            GameManager=ObjGameManager.GetComponent<GameManager>();

        }

        public void ListClick()
        {
            SceneManager.LoadScene(Scenename);
            // The player is found again on each click rather than being cached at Start.
            player = GameObject.Find("player");
            player.transform.position = new Vector3(-5, 0, 5);
            player.transform.rotation = Quaternion.Euler(0, 159, 0);

            GameManager.SetNotFristRoom();
        }
    }
