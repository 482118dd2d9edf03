using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Assets.Play.Scripts.ReadFile;

public class ReadJsonLevel  {

	/// <summary>
	/// call ham doc file level
	/// </summary>
	/// <param name="levelIndex"></param>
	/// <returns></returns>
	public static Level Read(int levelIndex)
	{
		// The asset must sit in a Resources folder and be named "Level" followed by the index, for
		// example "Level3"; a missing file leaves textAsset null and the next line throws.
		TextAsset textAsset = Resources.Load("Level" + levelIndex) as TextAsset;
		string stringJson = textAsset.text;
		JsonData jsondata = JsonMapper.ToObject(stringJson);

		// The keys "type_zombie", "waves" and "num_help" must all be present or the JSON lookup
		// throws.
		List<int> typeZombie = GetTypeZombies(jsondata["type_zombie"]);
		List<Wave[]> waves = GetWaves(jsondata["waves"]);
		int numPlantCanDrag = int.Parse(jsondata["num_help"].ToString());

		return new Level(typeZombie, waves, numPlantCanDrag);
	}

	/// <summary>
	/// lay types cua zombie xuat hien trong level
	/// </summary>
	/// <param name="jsondata"></param>
	/// <returns></returns>
	private static List<int> GetTypeZombies(JsonData jsondata)
	{
		List<int> type = new List<int>();
		for (int i = 0; i < jsondata.Count; i++)
		{
			type.Add(int.Parse(jsondata[i].ToString()));
		}
		return type;
	}

	/// <summary>
	/// lay data mang wave
	/// </summary>
	/// <param name="jsondata"></param>
	/// <returns></returns>
	private static List<Wave[]> GetWaves(JsonData jsondata)
	{
		List<Wave[]> waves = new List<Wave[]>();
		Wave[] arrayWave;
		// Each entry of "waves" becomes one array; each of its "zombies" entries pairs a type with
		// a count, so an empty "zombies" list yields an empty array.
		for (int i = 0; i < jsondata.Count; i++)
		{
			JsonData jsonZombie = jsondata[i]["zombies"];
			arrayWave = new Wave[jsonZombie.Count];
			for (int j = 0; j < jsonZombie.Count; j++)
			{
				int zombieType = int.Parse(jsonZombie[j]["zombie"].ToString());
				int numbZombie = int.Parse(jsonZombie[j]["numb"].ToString());
				arrayWave[j] = new Wave(zombieType, numbZombie);
			}
			waves.Add(arrayWave);
		}
		return waves;
	}
}
