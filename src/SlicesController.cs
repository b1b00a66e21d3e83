using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Shows the filled slices of the parent Hexagon and turns them into particles on explosion. The
/// lists slices, particlesContainer and particlesPlacedContainer are matched by index, so each
/// slice's name must parse to its own position in slices.
/// </summary>
public class SlicesController : MonoBehaviour {

	//a ganme object prefab that posses the static slices hexagons
	public GameObject hexagon;

	//a list of game objects
	public List<GameObject> slices;
	//a container to hold particle that can be a parented to in game objects 
	public List<GameObject> particlesContainer;
	//a container to hold particle that can be a parented to in game objects 

	public List<GameObject> particlesPlacedContainer;
	//a container that holds 3 point animation objects
	public List<GameObject> points;

	void Start ()
	{
		//in each start active the elements of each slice
		foreach(GameObject slice in slices)
		{

			//check if the element hexa filled contains the index of the slice
			if(GetComponentInParent<Hexagon>().elementsFilled.Contains(int.Parse(slice.name)))
			{
				//index of color serves as index in list of images to identify what sprite to use
				//for this slice
				int indexOfColor = GetComponentInParent<Hexagon>().elementsFilledColor[int.Parse(slice.name)];
				//when the index of color is a valid one
				if(indexOfColor<ImageLoader.instance.spriteSlice.Count)
				{
					//active the slice with this color, search for color in image loader class to pass
					ActiveSlice(int.Parse(slice.name),ImageLoader.instance.spriteSlice[indexOfColor]);
				}
				//if not valid index
				else
				{
					//remove this index from list
					GetComponentInParent<Hexagon>().elementsFilled.Remove(int.Parse(slice.name));
					//give it color not existing
					GetComponentInParent<Hexagon>().elementsFilledColor[int.Parse(slice.name)]=100;
				}

			}

		}
	}
	
	void Update ()
	{
	
	}

	public Sprite GetSpriteSlice(int i)
	{
		return slices[i].GetComponent<SpriteRenderer>().sprite;
	}
	
	//after make an explosion insert in some elements of array particles passed in constructor click position
	//and color from elements to use as color for the particles effect
	public void MadeExplosion()
	{
		//first disable all slices explode animation
		for(int i=0;i<slices.Count;i++)
		{
			//check if that element model is active in scene
			if(slices[i].activeSelf)
			{
				//check if slice has been given a sprite 
				if(slices[i].GetComponent<SpriteRenderer>().sprite!=null)
				{
					//set the color of the particle depending on the sprite name of slice
					//active particle container element[i] of particle like in i item of slices
					particlesContainer[i].GetComponent<ParticleContainer>().particleColor = SetParticleColor(slices[i].GetComponent<SpriteRenderer>().sprite);
					// The colour is set before ActiveParticle so the burst uses this slice's
					// colour rather than the previous one.
					particlesContainer[i].GetComponent<ParticleContainer>().ActiveParticle();
					//deativate the item slice that is now destroyed and without color
					DeativeSlice(i);
				}
			}
		}


	}

	//as parameter set the sprite of slice and assign to this method 
	//dipending on the sprite name search for sprite color to use it in the particle system
	Color SetParticleColor(Sprite sp)
	{
		// The sprite must be one of spriteSlice, because IndexOf returns -1 for any other sprite.
		// particleColor must hold its colours in the same order as spriteSlice.
		int colorIndex= ImageLoader.instance.spriteSlice.IndexOf(sp);

		return ImageLoader.instance.particleColor[colorIndex];
	}

	//method that receive index of point to animate
	public void AddPointAnim(int index)
	{
		points[index].GetComponent<SinglePointAnimationHandler>().StartPointAnim();

	}

	public void AddPointAnimComplete(int index)
	{
		points[index].GetComponent<SinglePointAnimationHandler>().StartPointAnimComplete();
	}

	//method that active the slice in index with the sprite 
	//pass it with a parameter
	public void ActiveSlice(int index,Sprite sp)
	{
		//when already active ignore all funtion
		if(slices[index].activeSelf)
		{
			// An active slice keeps its sprite. To recolour it, deactivate it first.
			return;
		}
		//get in slice spriteRenderer the sprite pass as parameter
		slices[index].GetComponent<Slice>().sr.sprite = sp;
		//this one will show the sprite in scene
		slices[index].SetActive(true);
	}

	//method that deactive the slice in index passed
	public void DeativeSlice(int index)
	{
		//when already deactive ignore all funtion
		if(!slices[index].activeSelf)
		{
			return;
		}
		//deactive in index the slice
		//so this get out the sprite in scene
		slices[index].SetActive(false);
	}

	//////////////////////PARTICLES PLACED //////////////////////////////

	/////////////////  METHODS TO PARTICLES PLACED///////////////

	//method that active particle placed by passing a color index and a position of slice
	//this one get wich particles it should active
	//then active it for therfore this slice
	public void ActiveParticlesPlacedSlice(int index,int indexColor)
	{

		// index picks the slice position and indexColor is passed through to that slice's
		// container unchanged.
		particlesPlacedContainer[index].GetComponent<ParticlesPlacedContainer>().ActiveParticle(indexColor);
	}

}
