/*
 * Trims the divider list in Awake to the images that apply to the current scene and rules, then
 * each frame shows only the entry at the parent Tunich's currentTunich index. Removal works from a
 * copy, so the indices being tested stay fixed while the list shrinks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackGround : MonoBehaviour {

    public List<GameObject> divider;

    private void  Awake()
    {
        List<GameObject> cp = new List<GameObject>(divider);

        if (SceneManager.GetActiveScene().name=="Game")
        {
            // With tunichRules, or in Game for any mode other than 0 and 1, only the last divider
            // is kept. Mode 0 and non-Game scenes keep the first three. Mode 1 drops the first
            // two, so five dividers leave cp[2..4] and index 0 then means the third image.
            if (GameSettings.tunichRules)
            {
                for (int i = 0; i < cp.Count; i++)
                {
                    if (i < cp.Count - 1)
                    {
                        divider.Remove(cp[i]);
                    }
                }
                return;
            }
           if (Constants.mode==0)//tunich
           {
               for (int i=0;i< cp.Count; i++)
               {
                   if (i>2)
                   {                       
                        divider.Remove(cp[i]);
                   }
               }
            } else if (Constants.mode == 1)//race
            {
                for (int i = 0; i < cp.Count; i++)
                {
                    if (i < 2)
                    {
                        divider.Remove(cp[i]);
                    }
                }
            }
            else//all in
            {
                for (int i = 0; i < cp.Count; i++)
                {
                    if (i < cp.Count-1)
                    {
                        divider.Remove(cp[i]);
                    }
                }
            }
        }else
        {
            if (GameSettings.tunichRules)
            {
                for (int i = 0; i < cp.Count; i++)
                {
                    if (i < cp.Count - 1)
                    {
                        divider.Remove(cp[i]);
                    }
                }
                return;
            }
            for (int i = 0; i < cp.Count; i++)
            {
                if (i > 2)
                {
                    divider.Remove(cp[i]);
                }
            }            
        }

        SelectImage(GetComponentInParent<Tunich>().currentTunich);
    }

    // Update is called once per frame
    void Update () {
        SelectImage(GetComponentInParent<Tunich>().currentTunich);

    }

    /// <summary>
    /// Acts only when the wanted image is inactive, then switches all the others off; currentTunich
    /// must be below the trimmed count.
    /// </summary>
    void SelectImage(int tunich)
    {
        if (!divider[tunich].activeSelf)
        {
            for (int i = 0; i < divider.Count; i++)
            {
                if (i != tunich)
                {
                    divider[i].SetActive(false);
                }
                else
                {
                    divider[i].SetActive(true);
                }
            }
        }




    }
}
