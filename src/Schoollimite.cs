/*
 * Any collider entering this trigger sends the object named player back to (0, 0, -5) with zero
 * rotation and shows LectureRemind. SetLectureRemind2 hides it again five seconds later.
 */
using UnityEngine;

public class Schoollimite : MonoBehaviour
{
    public GameObject player;
    public GameObject LectureRemind;
    // Start is called before the first frame update

    private void Start()
    {
        player = GameObject.Find("player");
    }
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        player.transform.position = new Vector3(0f, 0f, -5f);
        player.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        
        LectureRemind.SetActive(true);
        Invoke("SetLectureRemind2", 5);


    }

    public void SetLectureRemind2()
    {
        
        LectureRemind.SetActive(false);
    }
}
