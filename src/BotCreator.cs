/*
 * Spawns the AI opponents as children of this object from the "Bot" resource prefab. Each gets a
 * random name, a random colour and an integer id, which are passed to its BotController. The
 * static instance lets other code respawn a bot; Player does this with the same id when a bot
 * loses its last ball.
 */
using UnityEngine;
using System.Collections.Generic;

public class BotCreator : MonoBehaviour 
{
	public static BotCreator I;

	public int bots = 0;

	private List<string> BotNames = new List<string>();


	void Awake()
	{
		I = this;


		InitializeBotNames();
	}

	void Start()
	{
	}

	public void CreateBots()
	{
		// Bot ids start at 2, and existing children count as already spawned, so the call only
		// tops up: with bots = 5 and two children present, ids 4, 5 and 6 are created.
		for(int i = 2 + this.transform.childCount; i < bots+2; i++)
		{
			InstanceBot(i);
		}
	}

	private void InitializeBotNames()
	{
		BotNames.Add("Mark");
		BotNames.Add("John");
		BotNames.Add("AngryBird");
		BotNames.Add("MistyMonkey");
		BotNames.Add("FunnyVader");
		BotNames.Add("BigBoss");
		BotNames.Add("SpeedyGonsales");
		BotNames.Add("BigTasty");
		BotNames.Add("Moon");
		BotNames.Add("Elvis");
		BotNames.Add("MyDinner");
		BotNames.Add("SummerTime");
		BotNames.Add("WildBallon");
		BotNames.Add("Fatty");
		BotNames.Add("HelpMe!");
		BotNames.Add("Gangster");
		BotNames.Add("NFS");
		BotNames.Add("King");
		BotNames.Add("Jessy");
		BotNames.Add("Kate");
		

	}

	public void InstanceBot(int id)
	{
		GameObject prefab = (GameObject) Resources.Load("Bot", typeof(GameObject));
		GameObject bot = (GameObject) Instantiate(prefab);
		bot.transform.parent = this.transform;
		bot.transform.localScale = Vector3.one;
		bot.transform.localPosition = Vector3.zero;
		BotController b = bot.transform.FindChild("Body").GetComponent<BotController>();

		b.Init(GetBotColour(), GetBotName(), id);
	}

	private string GetBotName()
	{
		int i = Random.Range(0, BotNames.Count);
		return BotNames[i];
	}


	private Color32 GetBotColour()
	{
		// Random.Range with int bounds excludes the upper one, giving 0 to 5, so each value lands
		// on one of the cases.
		int value = Random.Range(0, 6);
		switch (value) {
		case(0): return Color.green;
		case(1): return Color.red;
		case(2): return Color.yellow;
		case(3): return Color.blue;
		case(4): return Color.black;
		case(5): return Color.magenta;
		}
		return Color.cyan;
	}
}
