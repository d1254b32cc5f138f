/*
 * Declares only fields, a ray, a raycast hit and a text mesh, with no methods.
 */
using UnityEngine;

public class TapjoyPersistentObject : MonoBehaviour
{
	private Ray ray;
	private RaycastHit rayCastHit;
	
	public TextMesh getTapPointsText;
	
}
