/*
 * Plays a jukebox character's tap reactions and keeps a UI button pinned above it.
 * PlayTapAnimation picks one of three animator states, never the same twice running, and plays a
 * matching sound. States 2 and 3 swap the idle particles for a burst, and a coroutine resumes the
 * idle particles two seconds later. UpdatePosition moves the button over the in-game object every
 * frame, and once more 1.5 s after enabling.
 */
using System.Collections;
using UnityEngine;

public class JukeBoxAnimationsView : MonoBehaviour
{
    public GameObject IngamePositionGO;
    public GameObject UIButtonGO;
    public GameObject TapParticles1GO;
    public GameObject TaoParticles2GO;
    public GameObject IdleParticlesGO;
    
    private ParticleSystem _particles1;
    private ParticleSystem _particles2;
    private ParticleSystem _idleParticles;
    private Animator _animator;

    private int _lastN;
    
    private void Awake()
    {
        _particles1 = TapParticles1GO.GetComponent<ParticleSystem>();
        _particles2 = TaoParticles2GO.GetComponent<ParticleSystem>();
        _idleParticles = IdleParticlesGO.GetComponent<ParticleSystem>();
        _animator = GetComponent<Animator>();
    }

    private void Update()
    {
        UpdatePosition();
    }

    private void OnEnable()
    {
        StartCoroutine(UpdatePositionCoroutine());
    }

    public void PlayTapAnimation()
    {
        // Random.Range with ints excludes the upper bound, so n is 1 to 3; re-rolling until it
        // differs from _lastN, which starts at 0, stops a reaction repeating.
        var n = 0;
        do
        {
            n = Random.Range(1, 4);
        } while (n == _lastN);

        _lastN = n;
        _animator.Play("Tap" + n);
        switch (n)
        {
            case 2:
                AudioManager.Instance.PlaySoundEffect("1.0.4_JukeBox.Spitting");
                _idleParticles.Stop();
                _particles1.Play();
                StartCoroutine(PlayIdleParticles());
                break;
            case 3:
                AudioManager.Instance.PlaySoundEffect("1.0.4_JukeBox.Sneezing");
                _idleParticles.Stop();
                _particles2.Play();
                StartCoroutine(PlayIdleParticles());
                break;
            // An n of 1 plays only the jump sound and leaves the idle particles running.
            default:
                AudioManager.Instance.PlaySoundEffect("1.0.4_JukeBox.Jumping");
                break;
        }
    }

    private IEnumerator PlayIdleParticles()
    {
        yield return new WaitForSeconds(2f);
        // The two-second wait can outlive the particle system's object, which Unity then reports
        // as null.
        if (_idleParticles != null)
        {
            _idleParticles.Play();
        }
    }
    
    private IEnumerator UpdatePositionCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        var ingamePositionTransform = IngamePositionGO.transform;
        var buttonRectTransform = UIButtonGO.GetComponent<RectTransform>();
        if (buttonRectTransform != null)
        {
            // Only x and y follow the in-game object, lifted by 0.65; z is forced to 0.
            buttonRectTransform.position = new Vector3(ingamePositionTransform.position.x, ingamePositionTransform.position.y + .65f, 0);
        }
    }
}
