/*
 * Keeps the device screen from ever sleeping, then removes this component.
 */
using UnityEngine;

public class AndroidSettings : MonoBehaviour {
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Destroy(this);
    }
}
