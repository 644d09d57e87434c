using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down from timeStart once the script starts.
/// </summary>
public class Countdown : MonoBehaviour
{
    public float timeStart = 60f;

    public Text textBox;

    bool timerActive = true;
    
    void Start()
    {
        textBox.text = timeStart.ToString("F2");
    }

    void Update()
    {
        if (timerActive == true)
        {
            timeStart -= Time.deltaTime;
            // Rounds to whole seconds, then prints two decimals, for example "42.00".
            textBox.text = (Mathf.Round(timeStart)).ToString("F2");
        }
    }
}
