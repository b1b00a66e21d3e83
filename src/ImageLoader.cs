/*
 * Holds the theme sprites and colors set in the Inspector in one instance that survives scene
 * loads. Any later copy destroys itself, so the lists from the first loaded copy stay in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImageLoader : MonoBehaviour
{
    public static ImageLoader instance;

    public List<Sprite> hexagonHolder;//one per theme
    public List<Sprite> spriteSlice;
    public List<Sprite> pieceSlice;
    public List<Color> particleColor;//same order as spriteSlice
    public List<Color> hexaSelection;//neutral first

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
}
