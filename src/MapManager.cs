/*
 * Builds the background as a square of tiles laid out by a UIGrid. With mapSize 25, InitMap makes
 * 25×25×4 = 2500 Plane copies, and the grid wraps them at 50 per line into a 50×50 square.
 * SideSize and the food generator both get 25×800 = 20000.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
    public static MapManager I;

    public int SideSize;
    public UIGrid grid;
    public FoodGenerator FD;

    private GameObject Plane;

    public int mapSize = 25;

    private void Awake()
    {
        I = this;
        Plane = Resources.Load("Plane", typeof(GameObject)) as GameObject;
        SideSize = mapSize*800;
    }

    private void Start()
    {        
        InitMap();
        HZInterstitialAd.show("default");
    }

    public void InitMap()
    {
        
       for (int i = 0; i < mapSize * mapSize * 4; i++)
       {
           GameObject tile = Instantiate(Plane) as GameObject;
           tile.transform.parent = transform;
           tile.transform.localPosition = Vector3.zero;
           tile.transform.localScale = Vector3.one;
       }
       FD.mapSize = mapSize * 800;
       grid.maxPerLine = mapSize * 2;
       grid.repositionNow = true;
    }
    
}
