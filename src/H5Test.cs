/*
 * Touches H5Mgr.Instance at start, so the H5 canvas prefab gets spawned.
 */
using UnityEngine;

public class H5Test : MonoBehaviour
{
    void Start ()
    {
        H5Mgr.Instance.SetUp();
    }
	
	void Update ()
    {

	}
}
