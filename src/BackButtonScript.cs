/*
 * Keeps this script's game object alive when a new scene loads.
 */
using UnityEngine;

public class BackButtonScript : MonoBehaviour {

    void Awake() {

        // Without this call, loading another scene would destroy this object.
        DontDestroyOnLoad(gameObject);
    }

    void Update() {
    }

    void OnBackButtonClick() {
    }
}
