/*
 * Spawns the player from the "Player" prefab loaded in Awake, so Awake must run before
 * InstancePlayer. Each copy sits at PlayerParent's origin. Its "Body" child gets GameManager's
 * colour, name and ID and becomes GameManager.Player. Its "Navigator" child goes to Operator.I.
 */
using UnityEngine;

public class GamePanManager : MonoBehaviour {

    public static GamePanManager I;

    public GameObject PlayerParent;

    private GameObject player;

    private void Awake()
    {
        I = this;
     
        player = Resources.Load("Player", typeof(GameObject)) as GameObject;
    }
	
    public void InstancePlayer()
    {
        GameObject playerObject = Instantiate(player) as GameObject;
        playerObject.transform.parent = PlayerParent.transform;
        playerObject.transform.localScale = Vector3.one;
        playerObject.transform.localPosition = Vector3.zero;
        PlayerBodyControl PlayerBody = playerObject.transform.FindChild("Body").GetComponent<PlayerBodyControl>();
        PlayerBody.Init(GameManager.MyColour, GameManager.MyName, GameManager.PlayerID);
        GameManager.Player = PlayerBody;
        Operator.I.Navigator = playerObject.transform.FindChild("Navigator");
    }
}
