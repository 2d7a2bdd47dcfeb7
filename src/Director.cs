/*
 * Holds only public fields, with no methods or behaviour of its own.
 */
using UnityEngine;

public class Director : MonoBehaviour
{
	public int idx;
	public float distance;
	public float dstLine;
	public Vector3 pointNext;
	public Vector3 vecToNext;
	public Vector3 projection;
}
