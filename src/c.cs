/*
 * Joins the integers with commas; for example, {1,2,3} gives "1,2,3".
 */
using UnityEngine;

public class c : MonoBehaviour
	{
	public string ArrayToString(int[] intArray)
    {
        return System.String.Join(",", intArray);
    }
	}
