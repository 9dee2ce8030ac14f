/*
 * In each late update, moves this object 120 units above the current camera.
 */
using UnityEngine;

public class StarAligh : MonoBehaviour
{
	private void Start()
	{
	}

	private void LateUpdate()
	{
		base.transform.position = H_camera.CurCamera.transform.position + Vector3.up * 120f;
	}
}
