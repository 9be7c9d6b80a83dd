/*
 * On-screen controls that spin a chosen rigidbody: five stacked 50 by 40 buttons each set its
 * angular velocity about one axis, scaled by angle.
 */
using UnityEngine;

[System.Serializable]
public class ThingRotator : MonoBehaviour {
    public ThingRotator() {
        angle = 5;
    }

    public GameObject thing;
    /// <summary>
    /// Defaults to 5; used as the angular speed and, for Down and Stop, as degrees of an extra
    /// instant turn.
    /// </summary>
    public int angle;
    public virtual void Update () {
    }

    public virtual void OnGUI () {
        if (GUI.Button (new Rect(10,10,50,40),"Left"))
            thing.rigidbody.angularVelocity = Vector3.up*angle;

        if (GUI.Button (new Rect(10,60,50,40),"Right"))
            thing.rigidbody.angularVelocity = Vector3.down*angle;

        if (GUI.Button (new Rect(10,110,50,40),"Up"))
            thing.rigidbody.angularVelocity = Vector3.left*angle;

        if (GUI.Button (new Rect(10,160,50,40),"Down")) {
            thing.rigidbody.angularVelocity = Vector3.right*angle;
            thing.transform.Rotate(Vector3.right*angle);
        }

        if (GUI.Button (new Rect(10,210,50,40),"Stop")) {
            thing.rigidbody.angularVelocity = Vector3.zero;
            thing.transform.Rotate(Vector3.right*angle);
        }
    }

}
