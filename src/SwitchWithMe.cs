/*
 * Keeps myFellow active exactly while this component is enabled.
 */
using UnityEngine;

public class SwitchWithMe : MonoBehaviour
{
	public GameObject myFellow;

    public void OnEnable () {myFellow.SetActive(true);}
    public void OnDisable () {myFellow.SetActive(false);}
}
