/*
 * Flips the calendar Animator's OnScreen bool on each call, and does nothing if the calendar or
 * its Animator is missing.
 */
using UnityEngine;

public class OpenCalender : MonoBehaviour
{
    public GameObject Calender;

    public void OpenCal()
    {
        if (Calender != null)
        {
            Animator animator = Calender.GetComponent<Animator>();
            if (animator != null)
            {
                // Toggle the current visibility state
                bool isVisible = animator.GetBool("OnScreen");
                animator.SetBool("OnScreen", !isVisible);
            }
        }
    }
}
