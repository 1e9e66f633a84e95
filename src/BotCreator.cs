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
		GameObject g1 = (GameObject) Resources.Load("Bot", typeof(GameObject));
		GameObject g = (GameObject) Instantiate(g1);
		g.transform.parent = this.transform;
		g.transform.localScale = Vector3.one;
		g.transform.localPosition = Vector3.zero;
		BotController b = g.transform.FindChild("Body").GetComponent<BotController>();

		b.Init((Color)GetBotColour(), GetBotName(), id);
	}

	private string GetBotName()
	{
		int i = Random.Range(0, BotNames.Count);
		return BotNames[i];
	}


	private Color32 GetBotColour()
	{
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
