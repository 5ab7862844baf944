/*
 * Shows coin effects from a fixed pool: PlayAnimation activates a free pooled object, queues it
 * and tweens its local x to an offset on alternating sides. Each finished tween hides and resets
 * the oldest queued object. Start must run first, since it builds the queue and records the start
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinAnimationConrtainerView : thelab.mvc.View<Game>
{
    public GameObject[] CoinAnimationsPool;

    private List<GameObject> _fifo;
    private Vector3 _startPos;

    private readonly float MAX_X_OFFSET = 2.5f;
    private readonly float MIN_X_OFFSET = 0.75f;
    private readonly float ANIMATION_TIME = 1.2f;

    private float _direction = 1.0f;

    void Start()
    {
        _startPos = CoinAnimationsPool[0].transform.position;

        foreach (var t in CoinAnimationsPool)
        {
            t.SetActive(false);
        }
        _fifo = new List<GameObject>();
    }

    void Update()
    {
		
    }

	public void PlayAnimation()
	{
        Debug.Log("play animation");
        // The first inactive object is used; when every pooled object is active, the request is
        // dropped.
        foreach (var animGo in CoinAnimationsPool)
        {
            if (!animGo.activeSelf)
            {
                animGo.SetActive(true);
                _fifo.Add(animGo);
                LeanTween.moveLocalX(animGo, getRandomVal(), ANIMATION_TIME).setEaseOutSine().setOnComplete(onAnimationComplete);
                return;
            }
        }
    }

    private void onAnimationComplete()
    {
        if(_fifo.Count > 0)
        {
            // All tweens share one duration, so the oldest queued object is the one finishing; it
            // returns to the first pool object's start position.
            _fifo[0].transform.position = _startPos;
            _fifo[0].SetActive(false);
            _fifo.RemoveAt(0);
        }
    }

    float getRandomVal()
    {
        // The sign flips every call, so the first offset is negative; with Random.value 0.5 the
        // result is -(0.75 + 1.75 * 0.5) = -1.625.
        _direction *= -1;
        return (MIN_X_OFFSET + (MAX_X_OFFSET - MIN_X_OFFSET) * Random.value) * _direction;
    }
}
