/*
 * When init is called, tints each listed sprite and each of its direct children with a random
 * color from the active palette's 2x2 grid. Every child must carry a tk2dSprite.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class ColorizeEnemy : MonoBehaviour
{
	public tk2dSprite[] sprites;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void init(){
		for(int i = 0; i < sprites.Length; i++){
			// Integer Random.Range excludes 2, so each index is 0 or 1.
			sprites[i].color = ColorManager.coloredColor[UnityEngine.Random.Range(0,2), UnityEngine.Random.Range(0,2)];
			for(int j = 0; j < sprites[i].transform.childCount; j++){
				sprites[i].transform.GetChild(j).GetComponent<tk2dSprite>().color = ColorManager.coloredColor[UnityEngine.Random.Range(0,2), UnityEngine.Random.Range(0,2)];
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
