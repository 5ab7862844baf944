using UnityEngine;

public class TestingAnimation : MonoBehaviour {
    Animator animator;
    public string input;

    void Awake()
    {
        // This is cached in Awake so it is ready when OnEnable runs.
        animator = GetComponent<Animator>();
    }

    void OnEnable () {
        // Each enable plays the named state, then calls Play with state hash 0.
        if(input != null) {
            animator.Play(input);
        } 

        animator.Play(0);
	}

}
