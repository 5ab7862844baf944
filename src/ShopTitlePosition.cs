/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using thelab.mvc;
using UnityEngine;

public class ShopTitlePosition : MonoBehaviour
{
	

	void Start()
	{
		
	}

	
	void Update()
	{
		
	}
}
