/*
 * Each frame turns the camera toward target by lerping with t = smooth1 × deltaTime. At 60 fps
 * with smooth1 6, t is 0.1 of the remaining angle. Lerp clamps t at 1, so it snaps when frames run
 * below 6 fps.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
		
		public Transform target;
		
		public float distance = 15;
		public float height = 5;
		public float heightDamping = 3;
		public float rotationDamping = 3;
		public float smooth1 = 6.0f;
		
		void Start ()
		{
		
		}
		
		void Update ()
		{		
		
				if (target) {
						SmoothLookAt ();
				}
		}
		
		void SmoothLookAt ()
		{
			Vector3 relativePos = target.position - transform.position;
			
			Quaternion rotation = Quaternion.LookRotation (relativePos, Vector3.up);
			
			transform.rotation = Quaternion.Lerp (transform.rotation, rotation, smooth1 * Time.deltaTime);
		}
}
