/*
 * Declares a component with no fields or methods, so attaching it adds no behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

public class CT_TrafficStopPoint : MonoBehaviour {

}
