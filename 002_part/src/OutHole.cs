/*
 * Tells the object named Camera, through SendMessage("OutHole"), when a Player-tagged collider
 * enters this trigger.
 */
using UnityEngine;

public class OutHole : MonoBehaviour {
    void OnTriggerEnter(Collider col){
        if(col.gameObject.collider.tag=="Player"){
            GameObject.Find("Camera").SendMessage("OutHole");
        }
    }
}
