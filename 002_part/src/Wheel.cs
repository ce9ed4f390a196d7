/*
 * Spins the wheel about its x axis in proportion to Car.currentSpeed.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {
    void Update() {
        transform.Rotate(new Vector3(-50 * Time.deltaTime * Car.currentSpeed ,0,0));
    }
}
