/*
 * Holds a private car reference field and an empty Start method.
 */
using UnityEngine;

public class genericassigment : MonoBehaviour
{
	private GameObject owncar;

	private void Start()
	{
	}
}
