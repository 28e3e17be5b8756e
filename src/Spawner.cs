/*
 * Creates sharks and other creatures from the shark prefab array on a repeating timer. It picks
 * the kind from a 0 to 99 roll and the player's score, and the place from spawnPosition. Update
 * restarts the InvokeRepeating that drives SpawnShark whenever the interval changes: it shrinks by
 * 13 percent every 20 seconds down to 0.5, and spawning halts for 3 seconds after sonarWasUsed is
 * set. Each creation raises GameData.instance.sharkAmount, and spawning stops while that count has
 * reached sharkLimits.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{

	public GameObject[] shark;
	public GameObject[] spawnPosition;
	double timeToIncrease;
	float timeOutAfterSonar;
	bool orange50;

	/// <summary>
	/// InvokeRepeating keeps the interval it was given, so Update cancels and restarts the repeat
	/// after changing this.
	/// </summary>
	private float timeToSpawn = 4f;

	/// <summary>
	/// Last roll; starting at 30 lets the first call roll freely.
	/// </summary>
	private int previousRandomNumber = 30;
	private int sharkLimits = 15;
	/// <summary>
	/// Score at which sharkLimits was last raised; its default of 0 keeps a starting score of 0
	/// from raising the limit.
	/// </summary>
	private int limitRaisedAtScore;

	private bool canSpawn = true;

	// Use this for initialization
	void Start()
	{
		timeOutAfterSonar = 0f;
		timeToIncrease = 0;
		InvokeRepeating("SpawnShark", 2, timeToSpawn);
	}

	public void SpawnShark()
	{
		if (canSpawn == true)
		{
			if (GameData.instance.isGameOver == false && GameData.instance.gamePaused == false && GameData.instance.isVaziandoFence == false)
			{
				int orangeRedeTemp;
				int[] temp;

				int sharkChance;
				// A roll from 0 to 29 forces the next call's value to 50, which lands in the last
				// branch; e.g. roll 12, then 50, then a free roll again.
				if (previousRandomNumber >= 30)
				{
					sharkChance = Random.Range(0, 100);
				}
				else
				{
					sharkChance = 50;
				}

				previousRandomNumber = sharkChance;

				temp = new int[6] { 0, 1, 2, 3, 4, 5 };
				// Indexes run from 0 to 5, so spawnPosition needs at least six entries.
				int spawnPos = temp[Random.Range(0, temp.Length)];
				// Integer Random.Range excludes its top, giving x -4 to 3 and y -2 to 1. The bird
				// ignores the spawn points.
				int birdPositionX = Random.Range(-4, 4);
				int birdPositionY = Random.Range(-2, 2);
				orangeRedeTemp = spawnPos;

				if (sharkChance <= 15)
				{
					if (GameData.instance.score >= 10)
					{
						//PASSARO
						Instantiate(shark[4], new Vector3(birdPositionX, birdPositionY, 0), Quaternion.identity);
						GameData.instance.sharkAmount += 1;
					}
					else
					{
						// Before score 10 this branch retries. previousRandomNumber is now 15 or
						// less, so the nested call uses 50 and spawns from the last branch after
						// passing the canSpawn and pause checks again.
						SpawnShark();
					}
				}
				else if (sharkChance > 15 && sharkChance <= 30)
				{
					if (GameData.instance.score >= 10)
					{
						// Values 0 to 5 out of 0 to 9 pick shark[2], so 6 in 10; values 6 to 9
						// pick shark[3].
						int robalo = Random.Range(0, 10);
						if (robalo <= 5)
						{
							//ROBALO
							Instantiate(shark[2], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount += 1;
						}
						else
						{
							//MOREI
							Instantiate(shark[3], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount += 1;
						}
					}
					else
					{
						Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
						GameData.instance.sharkAmount += 1;
					}
				}
				else if (sharkChance > 30 && sharkChance < 50)
				{
					// From score 15 this band creates two: shark[1] at the first point and
					// shark[0] at a second point.
					if (GameData.instance.score < 15)
					{
						Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
						GameData.instance.sharkAmount += 1;
					}
					else
					{
						//candiru rede 50%
						Instantiate(shark[1], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
						GameData.instance.sharkAmount += 1;

						sharkChance = Random.Range(0, 100);
						temp = new int[6] { 0, 1, 2, 3, 4, 5 };
						spawnPos = temp[Random.Range(0, temp.Length)];

						// Both branches create the same shark[0]; on a position clash the reroll
						// picks one of the other spawn points.
						if (orangeRedeTemp == spawnPos)
						{
							//FAZ OUTRO PRA GARANTIR QUE NÃO PODE SER O MESMO LUGAR DA REDE
							sharkChance = Random.Range(0, 100);
							sharkChance += 10;
							temp = new int[6] { 0, 1, 2, 3, 4, 5 };
							spawnPos = temp[(orangeRedeTemp + Random.Range(1, temp.Length)) % temp.Length];

							Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount += 1;
						}
						else
						{
							Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount += 1;
						}
					}
				}
				else if (sharkChance >= 50)
				{
					if (GameData.instance.score < 40)
					{
						// Below score 40 this branch alternates, starting with shark[1] because
						// orange50 starts false.
						if (orange50 == false)
						{
							//candiru rede 50%
							Instantiate(shark[1], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount++;
							orange50 = true;
						}
						else
						{
							//carniceiro rede 50%
							Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount++;
							orange50 = false;
						}
					}
					else
					{
						//candiru rede 50%
						Instantiate(shark[1], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
						GameData.instance.sharkAmount += 1;

						sharkChance = Random.Range(0, 100);
						temp = new int[6] { 0, 1, 2, 3, 4, 5 };
						spawnPos = temp[Random.Range(0, temp.Length)];

						if (orangeRedeTemp == spawnPos)
						{
							//FAZ OUTRO PRA GARANTIR QUE NÃO PODE SER O MESMO LUGAR DA REDE
							sharkChance = Random.Range(0, 100);
							sharkChance += 10;
							temp = new int[6] { 0, 1, 2, 3, 4, 5 };
							// Offsets of 1 to 5 wrap modulo 6 and never give 0, so the first point
							// is never chosen again; e.g. first point 5 with offset 3 gives point
							// 2.
							spawnPos = temp[(orangeRedeTemp + Random.Range(1, temp.Length)) % temp.Length];

							Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount += 1;
						}
						else
						{
							Instantiate(shark[0], spawnPosition[spawnPos].transform.position, spawnPosition[spawnPos].transform.rotation);
							GameData.instance.sharkAmount += 1;
						}
					}
				}
			}
		}
		else
		{
			print("Can't spawn yet");
		}
	}

	private void Update()
	{
		// Rises once each time the score reaches a new multiple of 50.
		if (GameData.instance.score % 50 == 0 && GameData.instance.score != limitRaisedAtScore)
		{
			// From the starting 15, scores 50 and 100 make it 20 and then 25.
			sharkLimits += 5;
			limitRaisedAtScore = GameData.instance.score;
		}

		// Recomputed each frame and read by SpawnShark when the next repeat fires.
		if(GameData.instance.sharkAmount >= sharkLimits)
		{
			canSpawn = false;
		}
		else
		{
			canSpawn = true;
		}

		if (GameData.instance.sonarWasUsed == false) 
		{
			timeToIncrease += Time.deltaTime;
			if (timeToIncrease > 20)
			{
				// Starting from 4 seconds the interval goes 3.48, 3.03 and so on. The 15th step
				// gives about 0.495, clamped to 0.5, after roughly 300 seconds without sonar, and
				// from then on it stays.
				if (timeToSpawn > .5f)
				{
					timeToSpawn = .87f * timeToSpawn;
					if (timeToSpawn < .5f) {
						timeToSpawn = .5f;
					}
					CancelInvoke();
					// A start delay of 0 makes one spawn happen at once at each speed-up.
					InvokeRepeating("SpawnShark", 0, timeToSpawn);
					timeToIncrease = 0;
				}
			}
		}
		else
		{
			// While the flag is set, the repeat is cancelled every frame and timeToIncrease stands
			// still. After 3 seconds the flag is cleared and spawning resumes at once with the
			// current interval.
			CancelInvoke();
			timeOutAfterSonar += Time.deltaTime;
			if (timeOutAfterSonar > 3)
			{
				GameData.instance.sonarWasUsed = false;
				InvokeRepeating("SpawnShark", 0, timeToSpawn);
				timeOutAfterSonar = 0;
			}
		}
	}
}
