/*
 * An empty component set to run in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour {
}
