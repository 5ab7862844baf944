/*
 * Plays the jukebox's first idle animation for a set time after each enable: OnEnable raises the
 * animator's FirstIdlePlaying flag and resets the timer, and Update clears the flag after
 * FirstAnimationDuration seconds.
 */
using thelab.mvc;
using UnityEngine;
using UnityEngine.UI;

public class JukeBoxAnimationView : View<Game>
{
    public float FirstAnimationDuration = 4f;
    private float _currentAnimationTime = 0;
    private Animator _animator;

    void Start()
    {
        _animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (!_animator.GetBool("FirstIdlePlaying"))
            return;

        _currentAnimationTime += Time.deltaTime;
        if (_currentAnimationTime >= FirstAnimationDuration)
        {
            _animator.SetBool("FirstIdlePlaying", false);
        }
    }

    void OnEnable()
    {
        _currentAnimationTime = 0;
        
        // On first activation OnEnable runs before Start, so the animator isn't cached yet and the
        // flag is not raised.
        if (_animator == null)
            return;

        _animator.SetBool("FirstIdlePlaying", true);
    }
}
