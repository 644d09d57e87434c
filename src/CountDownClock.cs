using UnityEngine;
using UnityEngine.UI;
// 게임 룰에 대한 코드친거가 아니라 이거 자체로는 점수랑 연계되는 시계는 아님
public class CountDownClock : MonoBehaviour
{
    public Image clockBackground;
    public GameObject currentTime;

    [Range(0, 60)] public int gameTime;

    // Start is called before the first frame update
    void Awake()
    {
        // gameTime is in minutes out of a 60-minute dial. Example: 15 fills 0.25.
        clockBackground.fillAmount = gameTime / 60.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // One turn per 60 s of real time since application start, ignoring timeScale and scene
        // loads. Example: at 15 s the angle is 90°.
        float angle = (Time.realtimeSinceStartup * 360.0f)/60.0f;
        currentTime.transform.eulerAngles = new Vector3(0,0,-angle);

        Debug.Log(angle);

        Alert();
        CheckGameOver();

    }


    void Alert()
    {
        // realtimeSinceStartup/60 converts seconds to minutes, so the clock turns red at 10
        // minutes left. Example: gameTime 30 turns red at 1200 s.
        if(gameTime - Time.realtimeSinceStartup/60.0f <= 10.0f)
        {
            currentTime.GetComponent<Image>().color = Color.red;
            clockBackground.color = Color.red;
        }
    }

    void CheckGameOver()
    {
        // gameTime * 60 is in seconds. Example: 30 ends at 1800 s.
        if(Time.realtimeSinceStartup >= gameTime * 60)
        {
            Debug.Log("Game Over");
        }
    }



}
