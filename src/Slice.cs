/*
 * Ties one slice sprite to an entry in its Hexagon: enabling registers the slice with a random
 * color if it is absent and shows that color's sprite, and disabling unregisters it and clears the
 * sprite.
 */
using UnityEngine;

public class Slice : MonoBehaviour {
	public GameObject hexagon;
    public SpriteRenderer sr;

	int index;

	void Awake () {
		// The object's name must be an integer slice index, or int.Parse throws.
		index = int.Parse (this.gameObject.name);
	}
	void Start () {
		
	}
	void Update () {
		
	}

	void OnEnable(){
        if(hexagon.GetComponent<Hexagon>().elementsFilled.Contains(index) == false)
        {
            Debug.Log("ENABLED SILCE " + this.gameObject.name);
            // Random.Range with ints excludes the maximum, so the color is a valid spriteSlice
            // index.
            hexagon.GetComponent<Hexagon>().AddSlice(index, Random.Range(0, ImageLoader.instance.spriteSlice.Count));
            sr.sprite = ImageLoader.instance.spriteSlice[hexagon.GetComponent<Hexagon>().elementsFilledColor[index]];
        }
        else
        {
            Debug.Log("ALREADY ENABLED SILCE " + this.gameObject.name);
            sr.sprite = ImageLoader.instance.spriteSlice[hexagon.GetComponent<Hexagon>().elementsFilledColor[index]];
        }
	}

	void OnDisable(){
		int i = int.Parse (this.gameObject.name);
		if (hexagon.GetComponent<Hexagon> ().elementsFilled.Contains (i) == true) 
		{
			hexagon.GetComponent<Hexagon> ().RemoveSlice (i);
		}

        sr.sprite = null;
    }
}
