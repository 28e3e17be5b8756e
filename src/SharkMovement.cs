/*
 * Moves one shark each frame and handles the player dragging it. While free it swims in one of
 * eight directions, rerolled every 3 seconds and turned aside when a short ray meets a SharkLimit
 * collider. Touching the fence of its own color while not held snaps it inside and scores a point.
 * The other fence, or staying out until its turning timer passes startRotateTime plus 5 seconds,
 * ends the game. Update drives the per-frame work and calls DragAndDrop, SwimmingMovement and
 * GoAway, which share this object's flags; score, sharkAmount and gamePaused live on
 * GameData.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SharkMovement : MonoBehaviour
{

	/// <summary>
	/// Set from outside this class. When true and the shark is outside a fence, Update sends it
	/// straight up or down, and the shorter 0.2 ray in Raycasting destroys it at a SharkLimit
	/// collider instead of bouncing.
	/// </summary>
	[SerializeField]
	public bool goingAway;
	/// <summary>
	/// Set from outside this class. When true, Update calls only GoAway, ahead of the pause and
	/// game-over checks, and GoAway skips Raycasting.
	/// </summary>
	public bool isVaziando;

	/// <summary>
	/// Seconds since the last random direction. SwimmingMovement rerolls at 3, and
	/// SwimmingDirection or a fence snap sets it back to 0.
	/// </summary>
	public float directionTime;

	/// <summary>
	/// Written by SwimmingMovement and read by Update on the next frame to choose speed 3 instead
	/// of 2.
	/// </summary>
	private bool isRotating;
	private bool isSwimming;
	/// <summary>
	/// Set once the shark is placed in a fence. From then on it cannot be grabbed, its turning
	/// timer no longer leads to game over, and Update clamps it to its fence area.
	/// </summary>
	private bool insideFence;
	private bool pickedUp;
	/// <summary>
	/// True during the turning phase, when Update spins the shark and shows giroHighlight.
	/// </summary>
	private bool girando;
	private bool gameOver;

	private float rotationSpeed = 10f;
	private float sharkSpeed = 2f;
	private float timeSinceCollision;
	/// <summary>
	/// Seconds spent outside the player's hand. It is compared with startRotateTime to start the
	/// turning phase and, 5 seconds later, the game over.
	/// </summary>
	private float timeToRotate;
	private float startRotateTime;
	private float raycastRange;

	public GameObject raycastDirection;
	public GameObject shark;
	public GameObject bite;

	public GameObject giroHighlight;
	public GameObject gameOverHighlight;

	/// <summary>
	/// In SwimmingMovement: 1 up, 2 up-right, 3 right, 4 down-right, 5 up-left, 6 left, 7
	/// down-left, 8 down. GoAway reads 1 as up, 2 as down, 3 as right and 6 as left.
	/// </summary>
	int direction;
	/// <summary>
	/// Direction held when the 3-second timer last expired; a direction equal to it is rerolled
	/// instead of being swum.
	/// </summary>
	int noRepeatDirection;
	/// <summary>
	/// Multiplies every position step; Start sets it to 1.
	/// </summary>
	private int collided;
	private bool didCollide;

	[SerializeField]
	private LayerMask LM;

	[SerializeField]
	private string myColor;

	/// <summary>
	/// Set to 1 when this shark is grabbed and set back to 0 by ZerarInt half a second later.
	/// </summary>
	private int userGrabbed;

	// Use this for initialization
	void Start()
	{
		isVaziando = false;
		goingAway = false;

		raycastRange = 0.7f;

		// Any name without blueShark makes the shark orange.
		if (this.gameObject.name.Contains("blueShark"))
		{
			myColor = "imBlue";
		}
		else
		{
			myColor = "imOrange";
		}
		isSwimming = true;
		girando = false;
		gameOver = false;

		timeToRotate = 0;

		// GameData.instance must already exist when Start runs.
		startRotateTime = GameData.instance.sharkTimeToRotate;

		didCollide = false;
		collided = 1;
		timeSinceCollision = 0;

		direction = 1;
	}

	IEnumerator ClearShark()
	{
		yield return new WaitForSeconds(3f);
		Destroy(gameObject);
	}

	void Raycasting()
	{
		RaycastHit2D hit = new RaycastHit2D();

		// The ray points from the shark toward the raycastDirection object, so that object's
		// placement sets which way the shark looks ahead.
		if (!goingAway)
		{
			hit = Physics2D.Raycast(transform.position, raycastDirection.transform.position - transform.position, raycastRange, LM);
		}
		else //Func GO AWAY
		{
			hit = Physics2D.Raycast(transform.position, raycastDirection.transform.position - transform.position, 0.2f, LM);
		}

		Debug.DrawRay(transform.position, raycastDirection.transform.position - transform.position, Color.red);

		// The own-collider check keeps the ray from reacting to this shark's collider when LM
		// includes its layer.
		if (hit && hit.collider != GetComponent<Collider2D>() && hit.collider.tag == "SharkLimit")
		{
			if (goingAway == false)
			{
				timeSinceCollision = 0;
				didCollide = true;
				// Bounce table: through 9 minus the value, 1 and 8 swap (up and down) and 3 and 6
				// swap (right and left), e.g. 3 becomes 6. The diagonals step round 2 to 4 to 7 to
				// 5 to 2, a quarter turn clockwise, e.g. up-right becomes down-right.
				if (direction == 1 || direction == 3 || direction == 6 || direction == 8)
				{
					direction = 9 - direction;
				}
				else if (direction == 2)
				{
					direction = 4;
				}
				else if (direction == 4)
				{
					direction = 7;
				}
				else if (direction == 7)
				{
					direction = 5;
				}
				else if (direction == 5)
				{
					direction = 2;
				}
				
			}
			else //Func GO AWAY
			{
				// Unity destroys the object at the end of the frame, so the count below is still
				// lowered.
				Destroy(gameObject);
				GameData.instance.sharkAmount--;
			}
		}
	}

	/// <summary>
	/// Handles a fence only when the shark is not held, so a dragged shark counts on release.
	/// Destroying the collider ends trigger calls for this shark in later frames.
	/// </summary>
	void OnTriggerStay2D(Collider2D c)
	{
		Animator sharkAnim = gameObject.GetComponent<Animator>();

		if (c.gameObject.tag == "BlueFence" && pickedUp == false)
		{
			giroHighlight.SetActive(false);
			Destroy(GetComponent<Collider2D>());
			GameData.instance.sharkAmount--;
			insideFence = true;
			girando = false;
			sharkAnim.SetTrigger("backToSwim");
			timeToRotate = 0;
			// An orange shark in the blue fence ends the game: it moves to the origin, plays
			// gameOver2, pauses the game and vibrates the device.
			if (myColor == "imOrange")
			{
				giroHighlight.SetActive(false);
				print("Game Over por colisão (Tubarão laranja na rede azul)");
				GameData.instance.gameOverSound.Play();
				gameOver = true;
				transform.position = new Vector3(0f, 0f, 0f);
				transform.rotation = Quaternion.EulerAngles(0f, 0f, 0f);
				sharkAnim.SetTrigger("gameOver2");
				GameData.instance.gamePaused = true;
				Handheld.Vibrate();
			}
			else
			{
				giroHighlight.SetActive(false);
				direction = 6;
				directionTime = 0f;
				// A matching shark snaps to the blue fence point and is set to swim left (6). It
				// is scored and stored in GameData.blueCount at blueIndex, which then advances.
				transform.position = GameData.instance.blueFencePosition.transform.position;
				GameData.instance.score++;
				GameData.blueCount[GameData.instance.blueIndex] = this.gameObject;
				GameData.instance.blueIndex++;
				GameData.instance.sharkFence.Play();
			}

		}
		else if (c.gameObject.tag == "OrangeFence" && pickedUp == false)
		{
			// Mirror of the blue case: a blue shark here ends the game, while an orange one snaps
			// to the orange fence, swims right (3) and is stored in orangeCount.
			giroHighlight.SetActive(false);
			Destroy(GetComponent<Collider2D>());
			GameData.instance.sharkAmount--;
			insideFence = true;
			girando = false;
			timeToRotate = 0;
			sharkAnim.SetTrigger("backToSwim");
			if (myColor == "imBlue")
			{
				giroHighlight.SetActive(false);
				print("Game Over por colisão (Tubarão azul na rede laranja)");
				GameData.instance.gameOverSound.Play();
				gameOver = true;
				transform.position = new Vector3(0f, 0f, 0f);
				transform.rotation = Quaternion.EulerAngles(0f, 0f, 0f);
				sharkAnim.SetTrigger("gameOver2");
				GameData.instance.gamePaused = true;
				Handheld.Vibrate();
			}
			else
			{
				giroHighlight.SetActive(false);
				direction = 3;
				directionTime = 0f;
				transform.position = GameData.instance.orangeFencePosition.transform.position;
				GameData.instance.score++;
				GameData.orangeCount[GameData.instance.orangeIndex] = this.gameObject;
				GameData.instance.orangeIndex++;
				GameData.instance.sharkFence.Play();
			}
		}
	}

	/// <summary>
	/// Leaving any trigger points the shark toward its own side: left (6) for blue, right (3) for
	/// orange.
	/// </summary>
	void OnTriggerExit2D(Collider2D c)
	{
		if (myColor == "imBlue")
		{
			direction = 6;
		}
		else
		{
			direction = 3;
		}
	}

	public void setDirection(int dir)
	{
		direction = dir;
	}

	public bool getInsideFence()
	{
		return insideFence;
	}

	void SwimmingDirection()
	{
		directionTime = 0;
		didCollide = false;
		// The upper bound is exclusive, so this picks 1 to 8.
		direction = Random.Range(1, 9);
	}
	/// <summary>
	/// Called from Update only while isSwimming is true. Raycasting runs before the 3-second check,
	/// so a bounce and a reroll in the same frame end with the reroll. Diagonal cases step on both
	/// axes at full speed, so they cover about 1.41 times the distance of straight ones.
	/// </summary>
	void SwimmingMovement()
	{
		// This is the z component of the rotation quaternion, not an angle, rounded to one
		// decimal. Each case compares it with its own value to set isRotating.
		var convertedquaternion = System.Math.Round(GetComponent<Transform>().rotation.z, 1);
		// Both timers stand still while goingAway is set.
		if (goingAway != true)
		{
			directionTime += Time.deltaTime;
			timeSinceCollision += Time.deltaTime;
		}

		Raycasting();

		if (timeSinceCollision > 0.2)
		{
			didCollide = false;
		}

		if (directionTime >= 3)
		{
			noRepeatDirection = direction;
			SwimmingDirection();
		}

		switch (direction)
		{

			//FWD UP
			case 1:
				// A direction equal to noRepeatDirection moves nothing this frame and rerolls, and
				// the check repeats each frame until a different one comes up. A bounce can also
				// land on it, e.g. noRepeatDirection 3 and a bounce from 6.
				if (noRepeatDirection != 1)
				{
					GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;
					// Each case snaps the rotation at once, and isRotating stays true until the
					// rounded z equals the compared value. Example: swimming right (-90 degrees, z
					// about -0.707, so -0.7), switching to up sets 0 degrees and isRotating true.
					// Next frame z rounds to 0, isRotating turns false and speed drops back to 2.
					if (convertedquaternion > 0)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 0));
						isRotating = true;
					}
					else if (convertedquaternion < 0)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 0));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD DIAGONAL UP RIGHT
			case 2:
				if (noRepeatDirection != 2)
				{
					GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;
					GetComponent<Transform>().position += Vector3.right * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > -0.5)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -45));
						isRotating = true;
					}
					else if (convertedquaternion < -0.5)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -45));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD RIGHT
			case 3:
				if (noRepeatDirection != 3)
				{
					GetComponent<Transform>().position += Vector3.right * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > -0.7)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -90));
						isRotating = true;
					}
					else if (convertedquaternion < -0.7)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -90));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD DIAGONAL DOWN RIGHT
			case 4:
				if (noRepeatDirection != 4)
				{
					GetComponent<Transform>().position += Vector3.down * sharkSpeed * Time.deltaTime * collided;
					GetComponent<Transform>().position += Vector3.right * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > -0.9)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -120));
						isRotating = true;
					}
					else if (convertedquaternion < -0.9)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -120));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD DIAGONAL UP LEFT
			case 5:
				if (noRepeatDirection != 5)
				{
					GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;
					GetComponent<Transform>().position += Vector3.left * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > 0.5)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 45));
						isRotating = true;
					}
					else if (convertedquaternion < 0.5)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 45));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD LEFT
			case 6:
				if (noRepeatDirection != 6)
				{
					GetComponent<Transform>().position += Vector3.left * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > 0.7)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 90));
						isRotating = true;
					}
					else if (convertedquaternion < 0.7)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 90));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD DIAGONAL DOWN LEFT
			case 7:

				if (noRepeatDirection != 7)
				{
					GetComponent<Transform>().position += Vector3.down * sharkSpeed * Time.deltaTime * collided;
					GetComponent<Transform>().position += Vector3.left * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > 0.9)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 120));
						isRotating = true;
					}
					else if (convertedquaternion < 0.9)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 120));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;

			//FWD DOWN
			case 8:
				if (noRepeatDirection != 8)
				{
					GetComponent<Transform>().position += Vector3.down * sharkSpeed * Time.deltaTime * collided;
					if (convertedquaternion > 1)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
						isRotating = true;
					}
					else if (convertedquaternion < 1)
					{
						GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
						isRotating = true;
					}
					else
					{
						isRotating = false;
					}
				}
				else
				{
					SwimmingDirection();
				}
				break;
		}
	}

	/// <summary>
	/// Acts only while the game is not paused. The hover test uses GameData.instance.dragger, while
	/// a held shark follows the mouse through Camera.main.
	/// </summary>
	void DragAndDrop()
	{
		if (GameData.instance.gamePaused == false)
		{
			Vector2 cursorPosition = GameData.instance.dragger.transform.position;

			bool cursorOnShark = GetComponent<SpriteRenderer>().bounds.Contains(cursorPosition);
			// A held shark stays handled even when the cursor leaves its sprite bounds.
			if (cursorOnShark || pickedUp == true)
			{

				if (Input.GetMouseButtonDown(0) && insideFence == false && gameOver == false)
				{
					GameData.instance.FindClosestShark();

					if (GameData.instance.clickFeedback.isPlaying == false)
					{
						GameData.instance.clickFeedback.Play();
					}

					// FindClosestShark sets GameData.instance.closest, and only the shark equal to
					// it is picked up, so a press over overlapping sprites grabs at most one.
					if (gameObject == GameData.instance.closest)
					{
						pickedUp = true;
						userGrabbed = 1;
					}
				}
				else if (Input.GetMouseButtonUp(0))
				{
					pickedUp = false;
					isSwimming = true;
				}

				if (pickedUp == true)
				{
					isSwimming = false;
					// The Vector2 drops the mouse depth, so the shark sits at z 0.
					transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
				}
			}
			else
			{
				// Off the sprite and not held, the shark is released and marked swimming every
				// frame. Later steps in Update can clear isSwimming again within the same frame.
				pickedUp = false;
				isSwimming = true;
			}
		}
	}

	public void Rotating()
	{
		// Two degrees clockwise per call. Update calls it once per frame during the turning phase,
		// so the spin speed follows the frame rate.
		transform.Rotate(0f, 0f, -2f);
	}

	/// <summary>
	/// Removes the sprite and shows the bite object in its place.
	/// </summary>
	public void activateBite()
	{
		Destroy(GetComponent<SpriteRenderer>());
		bite.SetActive(true);
	}

	public void selfDestruct()
	{
		Destroy(gameObject);
		GameData.instance.gameOver();
	}

	/// <summary>
	/// Unlike SwimmingMovement, direction 2 here means down, and 3 and 6 move at a fixed 3 units
	/// per second without turning. Other values leave the shark in place. The wall check runs only
	/// when isVaziando is false, so a SharkLimit removes only sharks on the goingAway path.
	/// </summary>
	public void GoAway()
	{
		var convertedquaternion = System.Math.Round(GetComponent<Transform>().rotation.z, 1);

		if (!isVaziando)
		{
			Raycasting();
		}

		
		if (direction == 1)
		{
			GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;
			if (convertedquaternion > 0)
			{
				GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 0));
				isRotating = true;
			}
			else if (convertedquaternion < 0)
			{
				GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 0));
				isRotating = true;
			}
			else
			{
				isRotating = false;
			}
		}

		else if (direction == 2)
		{
			GetComponent<Transform>().position += Vector3.down * sharkSpeed * Time.deltaTime * collided;
			if (convertedquaternion > 1)
			{
				GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
				isRotating = true;
			}
			else if (convertedquaternion < 1)
			{
				GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
				isRotating = true;
			}
			else
			{
				isRotating = false;
			}
		}
		else if (direction == 3)
		{
			GetComponent<Transform>().position += Vector3.right * 3 * Time.deltaTime * collided;
		}

		else if (direction == 6)
		{
			GetComponent<Transform>().position += Vector3.left * 3 * Time.deltaTime * collided;
		}
	}

	/// <summary>
	/// Clears both highlights, plays the game-over sound and puts the shark at the origin with no
	/// rotation.
	/// </summary>
	public void GoToCenterGameOver()
	{
		girando = false;
		gameOverHighlight.SetActive(false);
		giroHighlight.SetActive(false);
		GameData.instance.gameOverSound.Play();
		transform.rotation = Quaternion.EulerAngles(0f, 0f, 0f);
		transform.position = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Swaps the turning highlight for the game-over highlight.
	/// </summary>
	public void AtivarGameOverHL()
	{
		giroHighlight.SetActive(false);
		gameOverHighlight.SetActive(true);
	}

	/// <summary>
	/// Update starts this every frame while userGrabbed is positive, so several can be waiting;
	/// each one only sets it back to 0.
	/// </summary>
	IEnumerator ZerarInt()
	{
		yield return new WaitForSeconds(.5f);
		userGrabbed = 0;
	}

	/// <summary>
	/// Order matters. The fence clamp runs first, then either GoAway alone or, while play is not
	/// blocked, the timers, DragAndDrop, speed, turning and game-over checks. SwimmingMovement
	/// comes last and uses the isSwimming value those steps leave.
	/// </summary>
	void Update()
	{
		#region clampSharks
		// Fenced sharks are kept in a box on their own side: blue x -16 to -6.7, orange x 6.68 to
		// 17, with z forced to 0.
		if (insideFence == true && gameOver == false)
		{
			
			if (myColor == "imBlue")
			{
				transform.position = new Vector3(Mathf.Clamp(transform.position.x, -16f, -6.7f), Mathf.Clamp(transform.position.y, -3f, 3f), 0);
			}
			else
			{
				transform.position = new Vector3(Mathf.Clamp(transform.position.x, 6.68f, 17f), Mathf.Clamp(transform.position.y, -2.83f, 2.66f), 0);
			}
		}
		#endregion

		if (isVaziando)
		{
			GoAway();
		}
		else if (GameData.instance.isGameOver == false && GameData.instance.isVaziandoFence == false && GameData.instance.gamePaused == false)
		{
			if(userGrabbed > 0)
			{
				StartCoroutine("ZerarInt");
			}

			#region GoAway
			// Heads up when above y 0 and down otherwise, 0 included.
			if (goingAway == true && !insideFence)
			{
				//1 for up; 2 for down
				if (this.transform.position.y > 0)
				{
					direction = 1;
				}
				else
				{
					direction = 2;
				}
				GoAway();
			}
			#endregion

			if (goingAway == false)
			{

				if (pickedUp == false)
				{
					// The timer pauses while the shark is held; grabbing does not reset it.
					timeToRotate += Time.deltaTime;
				}

				#region Drag and Drop
				DragAndDrop();
				#endregion

				#region Controlando a velocidade do tubarão em níveis mais difíceis
				// Uses isRotating from the previous SwimmingMovement call.
				if(isRotating == true)
				{
					sharkSpeed = 3f;
				}
				else
				{
					sharkSpeed = 2f;
				}
				#endregion

				#region Tempo pra se virar
				// With startRotateTime 10, turning starts once the timer passes 10 and the game
				// ends once it passes 15. Setting girando keeps the timeUp trigger from firing
				// again in between.
				if (timeToRotate > startRotateTime && timeToRotate <= startRotateTime + 5 && insideFence == false && girando == false && pickedUp == false)
				{
					girando = true;
					Animator sharkAnim = gameObject.GetComponent<Animator>();
					sharkAnim.SetTrigger("timeUp");
				}

				if (girando == true && pickedUp == false && insideFence == false)
				{
					giroHighlight.SetActive(true);
					isSwimming = false;
					Rotating();
				}
				else if (girando == true && pickedUp == true)
				{
					// Grabbing a turning shark cancels the turn, but timeToRotate is not reset, so
					// on release the window check above starts the turn again.
					giroHighlight.SetActive(false);
					Animator sharkAnim = gameObject.GetComponent<Animator>();
					sharkAnim.SetTrigger("backToSwim");
					girando = false;
				}

				// Past the window the shark itself ends the game. Its collider is removed,
				// sharkAmount drops, the gameOver animation plays and ClearShark destroys it 3
				// seconds later.
				if (timeToRotate > startRotateTime + 5 && gameOver == false && insideFence == false)
				{
					gameOver = true;
					GameData.instance.gamePaused = true;
					giroHighlight.SetActive(false);
					gameOverHighlight.SetActive(true);
					Destroy(GetComponent<Collider2D>());
					GameData.instance.sharkAmount--;
					Animator sharkAnim = gameObject.GetComponent<Animator>();
					sharkAnim.SetTrigger("gameOver");
					GameData.instance.gamePaused = true;
					Handheld.Vibrate();
					StartCoroutine("ClearShark");
				}
				#endregion

				#region Dar Game Over
				if (gameOver == true)
				{
					isSwimming = false;
					giroHighlight.SetActive(false);
				}
				#endregion

				// Runs last, so a grab, turn or game over in this frame stops movement.
				if (isSwimming)
				{
					SwimmingMovement();
				}
			}
		}

		#region Diminuindo o tempo pra rotacionar se o jogo for pausado 
		else if (timeToRotate >= 15)
		{
			// Reached only when play is blocked and isVaziando is false. A timer at or above 15 is
			// held at 15, e.g. 17 drops to 15.
			timeToRotate = 15;
		}
		#endregion
	}
}
