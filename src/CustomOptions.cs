/*
 * A component whose Awake, Start and Update are all empty, so attaching it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;


public class CustomOptions : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
		
	}

	void Update()
	{

	}
}
