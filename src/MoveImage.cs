/*
 * Slides a UI image horizontally from leftStart to leftEnd over moveDuration seconds, restarting
 * from leftStart each time TriggerMove is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveImage : MonoBehaviour
{
    public RectTransform imageTransform;

    public float leftStart ;
    public float leftEnd;
    public float moveDuration = 2.0f ;

    private float timer = 0;
    private bool isMoving = false;

    void Update()
    {
        if (isMoving)
        {
            timer += Time.deltaTime;
            // Mathf.Lerp clamps t to 0..1, so the last frame lands exactly on leftEnd even when
            // timer overshoots. Example: a duration of 2 and a timer of 1 give t of 0.5, halfway.
            float t = timer / moveDuration;

            float leftValue = Mathf.Lerp(leftStart, leftEnd, t);
            imageTransform.anchoredPosition = new Vector2(leftValue, imageTransform.anchoredPosition.y);

            if (timer >= moveDuration)
            {
                isMoving = false;
                timer = 0;
            }
        }
    }

    public void TriggerMove()
    {
        timer = 0;
        isMoving = true;
    }
}
