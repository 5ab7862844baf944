/*
 * Drives a charger widget: progress bars whose fill and color follow the charge, rays that spin
 * every frame, and a one-off animation and particle burst when charging begins. Callers chain
 * SetFillAmount and SetChargeStatus, since each returns this; _state holds the last status so the
 * effect fires only on a false-to-true change.
 */
using UnityEngine;
using UnityEngine.UI;
using thelab.mvc;

public class ChargerView : View<Game>
{

    [SerializeField] Image[] ProgressBars;
    [SerializeField] RectTransform[] Rays;
    [SerializeField] Color ChargedColor, UnchargedColor,ChargedRayColor, UncargedRayColor;
    [SerializeField] Animator animator;
    [SerializeField] ParticleSystem particles;
    [Range(0,1)][SerializeField] float fillAmount;

    [SerializeField] float raysRotateSpeed;

    bool _state=false;
    public ChargerView SetFillAmount(float fillAmount)
    {
        for (int i = 0; i < ProgressBars.Length; i++)
            ProgressBars[i].fillAmount = fillAmount/2f;
        return this;
    }

    public ChargerView SetChargeStatus(bool value)
    {
        particles.gameObject.SetActive(value);
        // Plays only on the transition into charging, so calling with true repeatedly does not
        // restart the animation.
        if(value&&!_state)
        {
            animator.Play("OnCharge");
            particles.Play();
        }
        // Rays is indexed by the same i, so it needs at least as many entries as ProgressBars.
        for (int i = 0; i < ProgressBars.Length; i++)
        {
            ProgressBars[i].color = value ? ChargedColor : UnchargedColor;       
            Rays[i].GetComponent<Image>().color = value ? ChargedRayColor : UncargedRayColor;
        }
        _state = value;
        return this;
    }

    private void Update()
    {
        for (int i = 0; i < Rays.Length; i++)
            Rays[i].Rotate(Vector3.forward, Time.deltaTime * raysRotateSpeed);        
    }

    private void OnValidate()
    {
        // Runs in the editor when the inspector value changes, so the bars preview the fill
        // without entering play mode.
        SetFillAmount(fillAmount);
    }
}
