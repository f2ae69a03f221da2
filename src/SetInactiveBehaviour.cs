using UnityEngine;

public class SetInactiveBehaviour : StateMachineBehaviour
{
    //OnStateEnter is called when entering a state.
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Deactivating the animator's object also stops this animator, so this state ends its own
        // animation.
        animator.gameObject.SetActive(false);
    }
}
