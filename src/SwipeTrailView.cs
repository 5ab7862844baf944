/*
 * Keeps a particle trail under one touch, chosen by Id as an index into the current touches,
 * moving it to that touch's world position each frame. The trail starts when the touch begins or
 * moves while stopped, and stops when the touch ends or is canceled.
 */
using UnityEngine;
using thelab.mvc;


public class SwipeTrailView : View<Game>
{
    public int Id;

    ParticleSystem _particleSystem;

    // Use this for initialization
    void Start()
    {	
        _particleSystem = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // With fewer touches than Id + 1, nothing updates and the particles keep their last state.
        if (Input.touches.Length > Id)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.touches[Id].position);
            // Only x and y follow the touch; z is kept so the trail stays at its depth.
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);

            if (Input.touches[Id].phase == TouchPhase.Began || (Input.touches[Id].phase == TouchPhase.Moved && !_particleSystem.isPlaying))
            {
                _particleSystem.Play();
            }

            if ((Input.touches[Id].phase == TouchPhase.Ended || Input.touches[Id].phase == TouchPhase.Canceled) && _particleSystem.isPlaying)
            {
                _particleSystem.Stop();
            }
        }
    }

}
