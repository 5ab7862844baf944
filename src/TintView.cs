/*
 * Fades this object's SpriteRenderer between transparent and opaque white to follow the model's
 * IsEditModeActive flag. LeanTween handles the fades, taking 0.25 seconds to fade in and 0.15
 * seconds to fade out.
 */
using thelab.mvc;
using UnityEngine;

public class TintView : View<Game>
{
    private Transform                   _rtThis;
    private Color                       _defaultColor;
    private Color                       _transparentColor;
    private bool                        _isVisible;
    private readonly float FADE_IN_TIME = 0.25f;
    private readonly float FADE_OUT_TIME = 0.15f;

    private void Start()
    {
        _rtThis = transform;
        _defaultColor = Color.white;
        _transparentColor = new Color(1, 1, 1, 0f);
        // The sprite starts fully transparent, with no tween.
        GetComponent<SpriteRenderer>().color = _transparentColor;
    }

    private void Update()
    {
        // _isVisible ensures a tween starts only once per change of edit mode, rather than every
        // frame.
        if (app.model.IsEditModeActive && !_isVisible)
        {
            _isVisible = true;
            LeanTween.color(gameObject, _defaultColor, FADE_IN_TIME);
        }
        else if (!app.model.IsEditModeActive && _isVisible)
        {
            _isVisible = false;
            LeanTween.color(gameObject, _transparentColor, FADE_OUT_TIME);
        }
    }
}
