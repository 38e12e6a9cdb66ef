/*
 * Draws prizes without replacement. Initialice copies the array into premiosAux, and each
 * ElegirPremio removes and returns a random entry, returning null once none are left.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThimblerigController : MonoBehaviour {

    public Prize[] premios;
    int selectItem;
    public List<Prize> premiosAux = new List<Prize>();
    
    public void Initialice(Prize[] premios)
    {
        this.premios = premios;
        premiosAux.Clear();
        premiosAux.AddRange(premios);
    }

    public Prize ElegirPremio()
    {
        Prize premio = null;
        if (premiosAux.Count > 0)
        {
            selectItem = GetPrize();
            premio = premiosAux[selectItem];
            premiosAux.RemoveAt(selectItem);
        }
        return premio;
    }
    
    int GetPrize()
    {
        return AxesRandom.Range(0, premiosAux.Count);
    }
}
