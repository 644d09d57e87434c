/*
 * Lets other scripts set this object's Animator bools Draw, Hit, Defend and Attack back to false.
 * The SetBeingATK, SetDefendStand and SetStand state behaviours set Hit, Defend and Attack to true
 * when the states they are attached to exit.
 */
using UnityEngine;

public class LecTriger : MonoBehaviour
{
    Animator animator;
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

    public void Hit(){
        if(animator.GetBool("Hit"))
        {
            animator.SetBool("Hit", false);
        }
    }

    public void Defend(){
        if(animator.GetBool("Defend"))
        {
            animator.SetBool("Defend", false);
        }
    }

    public void attack(){
        if(animator.GetBool("Attack"))
        {
            animator.SetBool("Attack",false);
        }
    }
}
