/*
 * Component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class MainFontAtlas : MonoBehaviour
{
	void Start ()
    {
		
	}

    void Update()
    {
    }
}
