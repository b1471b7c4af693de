/*
 * Deactivates this object and all its children once, on start.
 */
using UnityEngine;

public class DisableOnStart : MonoBehaviour
	{

    void Start()
    {

        this.gameObject.SetActiveRecursively(false);

    }

	}
