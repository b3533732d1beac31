using strange.extensions.mediation.impl;
using UnityEngine;

namespace G2.Hellink.view.go
{
    /// <summary>
    /// Plays the error feedback of a wrong sub-rule from its start.
    /// </summary>
    public class FeedbackErrorView : View
    {
        public void activateFeedback()
        {
            Animator animator = GetComponent<Animator>();
            animator.enabled = true;
            animator.Play("FeedbackError", -1, 0f);
        }
    }
}
