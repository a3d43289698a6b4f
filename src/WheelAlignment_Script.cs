/*
 * Declares a component class that has no members or behaviour.
 */
using UnityEngine;

public class WheelAlignment_Script : MonoBehaviour {



}
