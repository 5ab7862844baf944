/*
 * Polls Application.internetReachability every 0.5 seconds in an endless coroutine and caches the
 * result. The object survives scene loads, so polling continues for the whole run.
 */
using System.Collections;
using UnityEngine;

public sealed class UtilityHelper : MonoBehaviour {
    public bool IsNetworkReachable { get { return _isNetworkReachable; } }

    /// <summary>
    /// Can lag the real state by up to one poll interval.
    /// </summary>
    private bool _isNetworkReachable;
    private float _networkCheckDelay = 0.5f;

    private void Awake() {
        DontDestroyOnLoad(gameObject);
        StartCoroutine(checkNetwork());
    }

    IEnumerator checkNetwork() {
        while (true) {
            _isNetworkReachable = Application.internetReachability != NetworkReachability.NotReachable;

            yield return new WaitForSeconds(_networkCheckDelay);
        }
    }
}
