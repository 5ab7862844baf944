/*
 * Deactivates its GameObject on Start and caches a child Text component; its Update and OnGUI do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    Text _tf;

    private void Start()
    {
        this.gameObject.SetActive(false);
        _tf = GetComponentInChildren<Text>();
    }

    void Update()
    {
    }

    void OnGUI()
    {
    }
}
