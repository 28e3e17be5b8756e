using UnityEngine;

/// This script takes care on how the octopus acts
/// There is two steps on this script: Floating around the screen option, and the octopus going away
/// The floating around the screen step uses a raycast to avoid clipping around the screen
/// The goingAway true makes the octopus leave the screen
/// This script also takes care of the drag and drop function

public class OctopusMovement : MonoBehaviour
{
    /// <summary>
    /// Drifting creature: it swims in one of eight numbered directions until its time runs out,
    /// then leaves the screen; tapping it destroys it.
    /// </summary>
    private float rotationSpeed = 10f;

    private float sharkSpeed = 2f;


    [SerializeField]
    public bool goingAway;
    public bool isVaziando;

    bool isRotating;
    bool isSwimming;

    public float directionTime;

    bool insideFence;
    bool pickedUp;
    bool girando;

    float timeSinceCollision;
    float timeToRotate;
    float startRotateTime;
    float raycastRange;

    public GameObject raycastDirection;

    int direction;
    int noRepeatDirection;//  noRepeatDirection pra não repetir a mesma direção recebida anteriormente

    int collided;

    bool didCollide;

    [SerializeField]
    LayerMask LM;

    [SerializeField]
    string myColor;

    // Start is called before the first frame update
    void Start()
    {
        isVaziando = false;
        goingAway = false;
        raycastRange = 0.7f;
        if (gameObject.name.Contains("blueOctopus"))
        {
            myColor = "imBlue";
        }
        else
        {
            myColor = "imOrange";
        }

        isSwimming = true;
        girando = false;
        timeToRotate = 0;
        startRotateTime = GameData.instance.sharkTimeToRotate;
        didCollide = false;
        collided = 1;
        timeSinceCollision = 0;
        direction = 1;//  Será mudado vinda do raycast
        SwimmingMovement();
    }
    
    void Raycasting()
    {
        RaycastHit2D hit = new RaycastHit2D();
        if (!goingAway)
        {
            // While swimming, it looks 0.7 units ahead towards raycastDirection; when leaving, it
            // looks only 0.2 ahead, so it reaches the limit before being removed.
            hit = Physics2D.Raycast(transform.position, raycastDirection.transform.position - transform.position, raycastRange, LM);
            Debug.DrawRay(transform.position, raycastDirection.transform.position - transform.position, Color.red);
        }
        else
        {
            hit = Physics2D.Raycast(transform.position, raycastDirection.transform.position - transform.position, 0.2f, LM);
            Debug.DrawRay(transform.position, raycastDirection.transform.position - transform.position, Color.red);
        }

        // Skips hits on its own collider, since the ray starts inside it.
        if (hit && hit.collider != GetComponent<Collider2D>())
        {
            Debug.Log(hit.collider.gameObject);
            if (hit.collider.tag == "SharkLimit")
            {
                if (goingAway)
                {
                    // Reaching a limit while leaving removes the creature and lowers the live
                    // count that GameData keeps.
                    Destroy(this.gameObject);
                    GameData.instance.sharkAmount--;
                }
                else
                {
                    timeSinceCollision = 0;
                    didCollide = true;
                    // Bounces off the limit by picking an opposite direction: 1 and 8 (up and
                    // down) swap, as do 3 and 6 (right and left); the diagonals turn through 2, 4,
                    // 7, 5.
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
            }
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

    //Seleção de uma direção randômica de movimento
    void SwimmingDirection()
    {
        directionTime = 0;
        didCollide = false;
        // Random.Range with integers excludes the upper bound, so this yields 1 to 8.
        direction = Random.Range(1,9);
    }

    //Movimento que possibilita a medusa ir para qualquer direção e possuir quaisquer ângulos entre as próprias direções
    void SwimmingMovement()
    {
        // Uses the raw quaternion z component rounded to one decimal, not an angle in degrees, so
        // the thresholds below are compared against it.
        double convertedquaternion = System.Math.Round(GetComponent<Transform>().rotation.z, 1);
        if (!goingAway)
        {
            directionTime += Time.deltaTime;
            timeSinceCollision += Time.deltaTime;
        }

        Raycasting();

        // didCollide is cleared 0.2 seconds after a bounce.
        if (timeSinceCollision > 0.2)
        {
            didCollide = false;
        }

        // Every 3 seconds a new direction is drawn; noRepeatDirection holds the old one so the
        // cases below redraw if it comes up again.
        if (directionTime >= 3)//Condição para alterar a trajetória da Medusa, pertencente às 8 direções aleatórias que são sorteadas pelo método "SwimmingDirection"
        {
            noRepeatDirection = direction;
            SwimmingDirection();
        }

        switch (direction)//Utilização de um switch case para agregar as 8 opções de direção
        {
            case 1://case da direção 1
                if(noRepeatDirection != 1)//Condição para que o mesmo caso não seja utilizado mais de uma vez consecutiva
                {
                    // collided scales every move; it is set to 1 in Start and never changed here.
                    GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;// Movimento
                    if (convertedquaternion > 0)//condições para que haja a alteração do ângulo, caso seja necessária, para que a medusa não atinja os limites da tela.
                    {
                        //Mudança de ângulo caso o z do quaternion seja maior que zero
                        GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 0));
                        isRotating = true;
                    }                       
                    else if (convertedquaternion < 0)
                    {
                        //Mudança de ângulo caso o z do quaternion seja menor que zero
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
                    //retorna para que o método possa obter outra direção, caso a mesma já tenha percorrido em caminho em X distância em um X tempo.
                    SwimmingDirection();
                }
                break;
            case 2:
                if (noRepeatDirection != 2)
                {
                    GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;
                    GetComponent<Transform>().position += Vector3.right * sharkSpeed * Time.deltaTime * collided;
                    if (convertedquaternion > -0.5)
                    {
                        GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -45f));
                        isRotating = true;
                    }                        
                    else if (convertedquaternion < -0.5)
                    {
                        GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, -45f));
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
            case 3://próxima direção e assim por diante, explicação básica e complementar ao caso 1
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
            case 5:
                if (noRepeatDirection != 5)
                {
                    GetComponent<Transform>().position += Vector3.up * sharkSpeed * Time.deltaTime * collided;
                    GetComponent<Transform>().position += Vector3.left * sharkSpeed * Time.deltaTime * collided;
                    if (convertedquaternion > 0.5)
                    {
                        GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 45f));
                        isRotating = true;
                    }                        
                    else if (convertedquaternion < 0.5)
                    {
                        GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 45f));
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
            case 8:
                if (noRepeatDirection != 8)
                {
                    GetComponent<Transform>().position += Vector3.down * sharkSpeed * Time.deltaTime * collided;
                    if (convertedquaternion > 1f)
                    {
                        GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
                        isRotating = true;
                    }                        
                    else if (convertedquaternion < 1f)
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

    //Sistema Usado para ativar a opção de drag and drop para excluir a medusa
    void DragAndDrop()
    {
        if (!GameData.instance.gamePaused)
        {

            //pega a posição do mouse
            Vector2 mousePos = GameData.instance.dragger.transform.position;

            //pegar o sprite da medusa
            SpriteRenderer medusaSprite = gameObject.GetComponent<SpriteRenderer>();

            //checa se o mouse clicou no local onde há a medusa
            bool isMousePressedOnIt = medusaSprite.bounds.Contains(mousePos);

            if (isMousePressedOnIt || pickedUp)//Caso tenha posição de acordo, e esteja o "pickedUp = true", na qual quer dizer que o mouse está clicado e outras condições foram atendidas
            {
                if (Input.GetMouseButton(0) && !GameData.instance.gamePaused)
                {
                    Handheld.Vibrate();
                    GameData.instance.octDyeScreen.SetActive(true);
                    GameData.instance.StartCoroutine("OctDyeOff");
                    Instantiate(GameData.instance.octSmoke[Random.Range(0, GameData.instance.octSmoke.Length)], transform.position, Quaternion.identity);


                    Destroy(this.gameObject);
                    GameData.instance.sharkAmount--;
                }
            }
            else//AO SOLTAR O MOUSE PASSA AQUI
            {
                pickedUp = false;
                isSwimming = true;
            }
        }
    }

    //When the medusa loses, it leaves the screen
    public void GoAway()
    {
      // Leaving moves only along directions 1, 2, 3 and 6; any other value leaves it standing
      // still.
      double convertedquaternion = System.Math.Round(GetComponent<Transform>().rotation.z, 1);
            // While the fence is being emptied no raycast runs, so the creature is never removed
            // here by reaching a limit.
            if (!isVaziando) {
            Raycasting();
      

            }
        if (direction == 1) //UP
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
        else if (direction ==2)
        {
            GetComponent<Transform>().position += Vector3.down * sharkSpeed * Time.deltaTime * collided;
            if (convertedquaternion > 1f)
            {
                GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
                isRotating = true;
            }
            else if (convertedquaternion < 1f)
            {
                GetComponent<Transform>().rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, 180));
                isRotating = true;
            }
            else
            {
                isRotating = false;
            }
        }
        else if (direction == 3) //RIGHT
        {
            // Sideways exits move at a fixed 3 units per second instead of sharkSpeed.
            GetComponent<Transform>().position += Vector3.right * 3f * Time.deltaTime * collided;
        }
        else if (direction == 6) //LEFT
        {
            GetComponent<Transform>().position += Vector3.left * 3f * Time.deltaTime * collided;
        }
        

        
    }

    // Update is called once per frame
    void Update()
    {

        // Emptying takes priority over pause and game over, so creatures keep leaving during that
        // sequence.
        if (isVaziando) {
            GoAway();

        }

        else if (!GameData.instance.isGameOver && !GameData.instance.isVaziandoFence && !GameData.instance.gamePaused)//Caso o jogo não esteja "Pausado" esse código é executado a cada frame
        {
            if (goingAway)//When the medusa loses, it leaves the screen
            {
                // Picks the nearer vertical edge: above the centre line it leaves upwards,
                // otherwise downwards.
                if (transform.position.y > 0)//Direção a depender da posição Y, a medusa fura o fundo, contanto que a mesma esteja no outro lado da tela
                {
                    direction = 1;
                }
                else
                {
                    direction = 2;
                }

                GoAway();
            }

            if (!goingAway)
            {
                if (!pickedUp)
                {
                    // The escape timer only runs while the creature is not held.
                    timeToRotate += Time.deltaTime;
                }

                DragAndDrop();
                // A creature that is turning moves at 3 instead of 2.
                if (isRotating)
                {
                    sharkSpeed = 3;
                }
                else
                {
                    sharkSpeed = 2;
                }

                // Starts leaving once the timer passes sharkTimeToRotate, within a 5-second
                // window; outside that window, inside a fence or while turning it stays.
                if (timeToRotate > startRotateTime && timeToRotate <= startRotateTime + 5 && !insideFence && !girando)
                {
                    goingAway = true;
                }
                if (isSwimming)
                {
                    SwimmingMovement();
                }
            }
        }
        else if (timeToRotate >= 15)
        {
            timeToRotate = 15;
        }

    }
}
