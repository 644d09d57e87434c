/*
 * Lets other scripts set this object's Animator bools Draw, Attack, Defend and Hit back to false,
 * the same way LecTriger does. RoundEndButton calls attack, Defend and Hit.
 */
using UnityEngine;

public class StuTriger : MonoBehaviour
{
    Animator animator;
    public GameObject obj;
    // Start is called before the first frame update
    void Start()
    {
        // The animator is fetched in Start, so calls made before this object's Start find it null.
        animator = GetComponent<Animator>();
    }

    public void Draw(){
        if (animator.GetBool("Draw"))
        {
            animator.SetBool("Draw",false);
        }
    }

    public void attack(){
        if(animator.GetBool("Attack"))
        {
            animator.SetBool("Attack",false);
        }
    }
    public void Defend(){
        if(animator.GetBool("Defend"))
        {
            animator.SetBool("Defend", false);
        }
    }

    public void Hit(){
        if(animator.GetBool("Hit"))
        {
            animator.SetBool("Hit", false);
        }
    }
}
