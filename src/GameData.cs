/*
 * Runs one game scene. A five-second countdown clears gamePaused to start play, and each frame
 * Update slowly raises sharkTimeToRotate, copies item stock from CloudVariables into the UI,
 * starts a fence-emptying animation when a colour's index reaches 50 and runs the hourglass
 * slow-motion cycle. The sonar, hourglass and heart items spend stock held in CloudVariables and
 * save it through PlayGamesScript.Instance.SaveData. Game over opens the continue screen at most
 * twice before the final screen. Both revive paths destroy every tagged enemy, reset the counters
 * and run the countdown again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;//um jeito de puxar infromacoes UI
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour
{
    // Global variables----------------------
    public float hourglassCount;
    /// <summary>
    /// Reaches 50 (sharkMaxQtd) and Update then fires the orange fence's needToEmpty trigger and
    /// sets it back to 0; blueIndex works the same way for the blue fence.
    /// </summary>
    public int orangeIndex;
    public int blueIndex;
    /// <summary>
    /// Static, so these 50-slot arrays are shared by every GameData instance and are not cleared
    /// when Awake runs again; the empty and esvaziando methods walk all 50 slots.
    /// </summary>
    public static GameObject[] orangeCount = new GameObject[50]; 
    public static GameObject[] blueCount = new GameObject[50]; 
    public int sharkAmount;
    public GameObject blueFencePosition;
    public GameObject orangeFencePosition;
    /// <summary>
    /// While true, AdSkillsListener keeps Time.timeScale at 1, so slow motion is held off until
    /// finishedEmpty clears the flag.
    /// </summary>
    public bool isVaziandoFence;
    public bool shutUp;
    public GameObject blueFence;
    public GameObject orangeFence;
    public GameObject closest;
    public GameObject sonarBTN, hourglassBTN;
    bool alreadyUsedHeart = false;
    public bool sonarWasUsed = false;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened GameData.
    /// </summary>
    public static GameData instance;
    /// <summary>
    /// Grows by 14% every 5 seconds of scaled time, capped at 20; from 3 it passes 3.42, 3.90, 4.44
    /// and reaches the cap on the 15th step, about 75 seconds into play.
    /// </summary>
    public float sharkTimeToRotate = 3.0f;
    double timeToIncreaseSharkRotate = 0;
    public GameObject collidersSpawn;
    public GameObject continueScreen;
    public GameObject pauseScreen;
    public GameObject gameOverScreen;
    public GameObject bora321Screen;
    int sharkMaxQtd = 50; //Para penaliar o player por nao mandar os tubarões embora ou zerar o hourglass a todo momento.
    public int totalSharks;
    public bool isGameOver;
    public bool slowMotion;
    public bool gamePaused;
    public int score;
    public int continueScreenCount;
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] private TextMeshProUGUI continueSeconds;
    [SerializeField] private TextMeshProUGUI gameOverScoreText;
    [SerializeField] private TextMeshProUGUI gameOverHighScoreText;
    [SerializeField] private TextMeshProUGUI clockText;
    [SerializeField] private TextMeshProUGUI sonarText;
    public GameObject dragger;
    public AudioSource coroutineSound, beginSound , gameSound, sharkFence, fenceClearing, gameOverSound, clickFeedback, backgroundAudio, specialClock, specialHeart, specialSonar, shipHorn;//FEEDBACK DE AUDIO
    public GameObject[] boraArray;
    public GameObject hitScreen, octDyeScreen, sonarScreen, clockScreen, soundOn, soundOff; // TELAS ESPECIAIS DOS ITENS
    public GameObject[] octSmoke = new GameObject[2];

    /// <summary>
    /// CloudVariables.Variables slot 1 holds hourglass stock, slot 2 sonar stock and slot 3
    /// revive-heart stock; a button with no stock starts disabled.
    /// </summary>
    private void Awake(){

        //Set initial informations:
        if(CloudVariables.Variables[1] <= 0){
            hourglassBTN.GetComponent<Button>().interactable = false;
        }
        if(CloudVariables.Variables[2] <= 0){
            sonarBTN.GetComponent<Button>().interactable = false;
        }
        soundOn.SetActive(true);
        soundOff.SetActive(false);
        Input.multiTouchEnabled = false;
        sharkAmount = 0;
        alreadyUsedHeart = false;
        sonarWasUsed = false;
        timeToIncreaseSharkRotate = 0;
        sharkTimeToRotate = 3.0f;
        isVaziandoFence = false;
        gamePaused = true;
        instance = this;
        score = 0;
        continueScreenCount = 0;
        isGameOver = false;
        orangeIndex = 0;
        blueIndex = 0;
        
        //Init the game Start Sequence:
        StartCoroutine("StartGame");   
    }
    /// <summary>
    /// Each of the first four boraArray frames shows for one second, with beginSound starting on
    /// the fourth. The fifth iteration only waits one more second, then starts gameSound, hides the
    /// screen and unpauses, so play begins 5 seconds after the call.
    /// </summary>
    IEnumerator StartGame()
    {   
        gamePaused = true;
        gameSound.Stop();
        bora321Screen.SetActive(true);
        coroutineSound.Play();

        for(int i = 0; i<5;i++){
            if(i < 4){
               boraArray[i].SetActive(true);  
            }

            if(i == 3){
               beginSound.Play(); 
            }
           yield return new WaitForSeconds(1f);

           if(i < 4){
            boraArray[i].SetActive(false);
           }
           if(i > 3){
               gameSound.Play(); //Toca o som de jogo depois do som 321
               bora321Screen.SetActive(false);
               gamePaused = false;
           }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so at a timeScale of 0.5 these 8 seconds last about 16
    /// real seconds.
    /// </summary>
    public IEnumerator ClockScreenOff(){
        yield return new WaitForSeconds(8f);
        clockScreen.SetActive(false);
    }
    public IEnumerator SonarScreenOff(){
        yield return new WaitForSeconds(1.5f);
        sonarScreen.SetActive(false);
    }
    public IEnumerator OctDyeOff(){
        yield return new WaitForSeconds(2f);
        octDyeScreen.SetActive(false);
    }
    public IEnumerator HitOff(){
        yield return new WaitForSeconds(0.5f);
        hitScreen.SetActive(false);
    }
    /// <summary>
    /// Only flags the pause; while gamePaused is set, AdSkillsListener forces Time.timeScale back
    /// to 1 and stops filling the hourglass.
    /// </summary>
    public void PauseBtn(){
        gameSound.Pause(); 
        pauseScreen.SetActive(true);
        gamePaused = true;
    }

    public void ResumeBtn(){
        gameSound.UnPause();
        pauseScreen.SetActive(false);
        gamePaused = false;
    }

    /// <summary>
    /// Only flips the flag and icons; Update applies it each frame by setting AudioListener.volume
    /// to 0 or 1.
    /// </summary>
    public void SoundBtn(){
        if(!shutUp){
            shutUp = true;
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }else{
            shutUp = false;
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }

    }
    
    /// <summary>
    /// deltaTime is scaled, so during slow motion the 5-second ramp timer fills at half speed.
    /// </summary>
    void Update(){
        if(gamePaused && slowMotion){
            clockScreen.SetActive(false);
        }
        timeToIncreaseSharkRotate += Time.deltaTime;
        if(timeToIncreaseSharkRotate > 5){
            timeToIncreaseSharkRotate = 0;
            if(sharkTimeToRotate < 20){
                sharkTimeToRotate = sharkTimeToRotate * 1.14f;
                if(sharkTimeToRotate > 20){
                    sharkTimeToRotate = 20f;
                }
            }
        }
        clockText.text = CloudVariables.Variables[1].ToString();
        sonarText.text = CloudVariables.Variables[2].ToString();

        if(shutUp){  //Turn Off audio.
            AudioListener.volume = 0;
        }else{
            AudioListener.volume = 1;
        }
        if(orangeIndex >= sharkMaxQtd){
            isVaziandoFence = true;
            Animator orangeFenceAnimator = orangeFence.GetComponent<Animator>();
            orangeFenceAnimator.SetTrigger("needToEmpty");
            orangeIndex = 0;
        }
        if(blueIndex >= sharkMaxQtd) {
            isVaziandoFence = true;
            Animator blueFenceAnimator = blueFence.GetComponent<Animator>();
            blueFenceAnimator.SetTrigger("needToEmpty");
            blueIndex = 0;
        }
        AdSkillsListener();
        // Keeps collidersSpawn centred on the screen and sized to the camera; with
        // orthographicSize 5 and a 16:9 aspect, height is 10 and width 17.78, giving a scale of
        // about 1.19 by 1.25.
        collidersSpawn.GetComponent<Transform>().position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, 0));

        float camHeight = 2f * Camera.main.orthographicSize;
        float camWidth = camHeight * Camera.main.aspect;
        collidersSpawn.GetComponent<Transform>().localScale = new Vector3(camWidth/15, camHeight/8, 0);
        scoreText.text = score.ToString();
        // dragger follows the pointer in world space on every frame, paused or not.
        dragger.GetComponent<Transform>().position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
    }

    /// <summary>
    /// Destroys whatever every slot of the shared blue array holds, without clearing the slots.
    /// </summary>
    public void emptyBlueFence(){
        foreach (GameObject Element in blueCount)
        {
            Destroy(Element);
        }
    }

    public void emptyOrangeFence(){
        foreach (GameObject Element in orangeCount)
        {
            Destroy(Element);
        }
    }

    /// <summary>
    /// Marks every shark stored in the orange array as emptying and passes 3 to setDirection; the
    /// blue version passes 6.
    /// </summary>
    public void sharkOrangeEsvaziando(){
        SharkMovement sharkMovement;
        foreach (GameObject Element in orangeCount)
        {
            sharkMovement = Element.GetComponent<SharkMovement>();
            sharkMovement.setDirection(3);
            sharkMovement.isVaziando = true;
        }
    }
    public void sharkBlueEsvaziando(){
        SharkMovement sharkMovement;
        foreach (GameObject Element in blueCount)
        {
            sharkMovement = Element.GetComponent<SharkMovement>();
            sharkMovement.setDirection(6);
            sharkMovement.isVaziando = true;
        }
    }

    /// <summary>
    /// Clears the flag that holds slow motion off during emptying.
    /// </summary>
    public void finishedEmpty(){
        isVaziandoFence = false;
    }

    /// <summary>
    /// Works only when unpaused and stock remains. It spends one sonar charge and saves it, then
    /// sends every octopus and spike away, plus every shark outside a fence. All sharks get the
    /// backToSwim trigger, but the ones inside a fence stay there.
    /// </summary>
    public void SonarBTN(){
        if(!gamePaused && CloudVariables.Variables[2] > 0){
            specialSonar.Play();
            sonarScreen.SetActive(true);
            StartCoroutine("SonarScreenOff");
            sonarWasUsed = true;
            sonarBTN.GetComponent<Button>().interactable = false;
            sonarText.enabled = false;
            CloudVariables.Variables[2]--;
            PlayGamesScript.Instance.SaveData();
            //Pegar todos lçs tobarões fora da cerca, e fazer com que eles vão embora.
            GameObject[] orangeFish = GameObject.FindGameObjectsWithTag("OrangeShark"); 
            GameObject[] blueFish = GameObject.FindGameObjectsWithTag("BlueShark");
            GameObject[] allFish = CombineGameObjectArrays(orangeFish, blueFish);
            foreach (GameObject fish in allFish)
            {
                Animator sharkAnim = fish.GetComponent<Animator>();
                sharkAnim.SetTrigger("backToSwim");
                SharkMovement fishMovement = fish.GetComponent<SharkMovement>();
                    if(!fishMovement.getInsideFence()){
                        // Setting directionTime to 0 makes the shark start its exit at once.
                        fishMovement.directionTime = 0;
                        fishMovement.goingAway = true;
                   }
            }
            GameObject[] octopusArray = GameObject.FindGameObjectsWithTag("Octopus");
            foreach(GameObject octopus in octopusArray){
                OctopusMovement octMov = octopus.GetComponent<OctopusMovement>();
                octMov.goingAway = true;
            }
            GameObject[] espinhoArray = GameObject.FindGameObjectsWithTag("Spike");
            foreach(GameObject espinho in espinhoArray){
                Espinho espinhoMovement = espinho.GetComponent<Espinho>();
                espinhoMovement.goingAway = true;
            }
        }else if(CloudVariables.Variables[2] <= 0){
            sonarBTN.GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// Requires hourglassCount to be back at or below 0, so the item can't be used again until the
    /// last use has fully recovered.
    /// </summary>
    public void HourglassBTN(){
        if(!gamePaused && hourglassCount <= 0 && CloudVariables.Variables[1] > 0){
            hourglassBTN.GetComponent<Button>().interactable = false;
            clockScreen.SetActive(true);
            StartCoroutine("ClockScreenOff");
            clockText.enabled = false;
            slowMotion = true;

            CloudVariables.Variables[1]--;
            PlayGamesScript.Instance.SaveData();
        }else if(CloudVariables.Variables[1] <= 0){
            hourglassBTN.GetComponent<Button>().interactable = false;
        }
        
    }

    /// <summary>
    /// Filling runs at deltaTime / 0.5. At timeScale 0.5 that equals real time, so hourglassCount
    /// reaches 15 and ends slow motion after about 15 real seconds.
    /// </summary>
    private void AdSkillsListener(){ // Function para retirar do UPDATE a logica dos itens.
        if(slowMotion && !gamePaused && !isVaziandoFence){
            hourglassCount += Time.deltaTime / 0.5f;
            Time.timeScale = 0.5f;
            // Pitch drops 0.015 per frame until it is no longer above the time scale of 0.5, then
            // rises 0.01 per frame back toward 1 once normal speed returns.
            if(backgroundAudio.pitch > Time.timeScale){ //diminui o pitch do sound para diminuir o speed do som.
                backgroundAudio.pitch -= 0.015f;
            }
            if(hourglassCount >= 15){
                slowMotion = false;
            }
        }else{
            Time.timeScale = 1f;
            if(backgroundAudio.pitch < 1){
                backgroundAudio.pitch += 0.01f;
            }
            // Recovery drains five times faster than slow motion fills it: a full 15 takes about 3
            // scaled seconds to fall back to zero, and the button and its count come back once it
            // is at or below zero while stock remains.
            if(hourglassCount > 0){//A cada segundo o player fica lento reduz 5 da lentidao, fazendo com que conforme usa o item, o player vai precisar de mais tempo para ativa-lo novamente
                hourglassCount -= Time.deltaTime * 5f;
            }else if(!slowMotion && CloudVariables.Variables[1] > 0){
                hourglassBTN.GetComponent<Button>().interactable = true;
                clockText.enabled = true;
            }
        }
    }
    /// <summary>
    /// StartCoroutine runs ContinueScreenIE up to its first yield before continueScreenCount is
    /// incremented. So the coroutine sees 0 on the first game over and 1 on the second, and the
    /// third goes straight to the final screen.
    /// </summary>
    public void gameOver(){
        clockScreen.SetActive(false);
        slowMotion = false;
        Debug.Log("game over testando!!!!!!!!!!!!!!!!!!");
        isGameOver = true;
        if(continueScreenCount < 2){
            StartCoroutine("ContinueScreenIE");
            continueScreenCount++;
            }
        else{
            showGameOverScreen();
        }
    }

    /// <summary>
    /// Compares squared distances, which avoids a square root and ranks sharks the same way. If no
    /// shark is found, closest keeps its earlier value and that is returned.
    /// </summary>
    public GameObject FindClosestShark(){ 
        GameObject[] orangeFish = GameObject.FindGameObjectsWithTag("OrangeShark"); 
        GameObject[] blueFish = GameObject.FindGameObjectsWithTag("BlueShark");
        GameObject[] allFish = CombineGameObjectArrays(orangeFish, blueFish);
        float minDist = Mathf.Infinity;
        Vector3 currentPos = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        foreach (GameObject t in allFish)
        {
            Vector3 diff = t.transform.position - currentPos;
            float curDist = diff.sqrMagnitude;            
            if (curDist < minDist)
            {
                closest = t;
                minDist = curDist;
            }
        }

        return closest;
    }
    /// <summary>
    /// Elements of array1 come first, followed by those of array2.
    /// </summary>
    public GameObject[] CombineGameObjectArrays(GameObject[] array1, GameObject[] array2){//Combina 2 arrays de gameobjects em apenas 1.
        GameObject[] combinedArray = new GameObject[array1.Length + array2.Length];
        System.Array.Copy(array1, combinedArray, array1.Length);
        System.Array.Copy(array2, 0, combinedArray, array1.Length, array2.Length);

        return combinedArray;
    }

    /// <summary>
    /// A failed Find here throws, and the exception is caught and printed. A second continue screen
    /// with no heart available goes straight to the final screen.
    /// </summary>
    IEnumerator ContinueScreenIE(){ //Corrotina de tela de continua.
        print("Inicio de execução da corrotina");
        continueScreen.SetActive(true);

        if(continueScreenCount >= 1){
            try{
                // GameObject.Find only returns active objects.
                GameObject adsButton = GameObject.Find("adsBtn");
                adsButton.SetActive(false);
            }catch(System.Exception ex){
                print(ex);
            }
        }

        if(CloudVariables.Variables[3] <= 0 || alreadyUsedHeart){
            GameObject reviveItemButton = GameObject.Find("itemBtn");
            if(reviveItemButton != null){
                reviveItemButton.SetActive(false);
            }
        }
        
        if((continueScreenCount >= 1 && CloudVariables.Variables[3] <= 0) || (continueScreenCount >= 1 && alreadyUsedHeart)){
            continueScreen.SetActive(false);
            showGameOverScreen();
        }
        else{
            // Shows 5 down to 0 for one second each. After the 0 second, the final screen opens
            // only if no revive has cleared isGameOver.
            for(int i = 5; i > -1; i--){//Looping para mudar o texto da tela que conta o tempo restante.
                continueSeconds.text = i.ToString();
                yield return new WaitForSeconds(1f);
                print("Corrotina");
                if(i < 1 && isGameOver){
                    continueScreen.SetActive(false);
                    showGameOverScreen();
                }
            }
        }
    }

    /// <summary>
    /// Spends one heart and saves it. Setting alreadyUsedHeart hides the item button on the next
    /// continue screen.
    /// </summary>
    public void reviveWithItem(){ //Reviver usando o item
        if(!specialHeart.isPlaying){
            specialHeart.Play();
        }
        CloudVariables.Variables[3]--;
        alreadyUsedHeart = true;
        PlayGamesScript.Instance.SaveData();
        isGameOver = false;
        // Stopping by name works because the coroutine was started with its name as a string.
        StopCoroutine("ContinueScreenIE");
        continueScreen.SetActive(false);
        //Retirando todos os peixes da tela, e "resetando"
        GameObject[] orangeFish = GameObject.FindGameObjectsWithTag("OrangeShark"); 
        GameObject[] blueFish = GameObject.FindGameObjectsWithTag("BlueShark");
        GameObject[] octopuses = GameObject.FindGameObjectsWithTag("Octopus");
        GameObject[] espinhos = GameObject.FindGameObjectsWithTag("Spike");
        for(int i = 0; i < orangeFish.Length; i++){
                Destroy(orangeFish[i]);
            }
        for(int i = 0; i < blueFish.Length; i++){
            Destroy(blueFish[i]);
        }
        for(int i = 0; i < octopuses.Length; i++){
            Destroy(octopuses[i]);
        }
        for(int i = 0; i < espinhos.Length; i++){
            Destroy(espinhos[i]);
        }
        sharkAmount = 0;
        orangeIndex = 0;
        blueIndex = 0;
        StartCoroutine("StartGame");

    }

    /// <summary>
    /// Same reset as reviveWithItem, but spends no heart and leaves alreadyUsedHeart unchanged.
    /// </summary>
    public void reviveWithAds(){
        if(!specialHeart.isPlaying){
            specialHeart.Play();
        }
        isGameOver = false;
        StopCoroutine("ContinueScreenIE");
        continueScreen.SetActive(false);
        GameObject[] orangeFish = GameObject.FindGameObjectsWithTag("OrangeShark"); 
        GameObject[] blueFish = GameObject.FindGameObjectsWithTag("BlueShark");
        GameObject[] octopuses = GameObject.FindGameObjectsWithTag("Octopus");
        GameObject[] espinhos = GameObject.FindGameObjectsWithTag("Spike");
        for(int i = 0; i < orangeFish.Length; i++){
                Destroy(orangeFish[i]);
            }
        for(int i = 0; i < blueFish.Length; i++){
            Destroy(blueFish[i]);
        }
        for(int i = 0; i < octopuses.Length; i++){
            Destroy(octopuses[i]);
        }
        for(int i = 0; i < espinhos.Length; i++){
            Destroy(espinhos[i]);
        }
        sharkAmount = 0;
        orangeIndex = 0;
        blueIndex = 0;
        StartCoroutine("StartGame");
    }

    public void backToMainMenu(){ //Funcao do botao de voltar para o menu
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Slot 0 of CloudVariables holds the high score. It is sent to the leaderboard only when
    /// beaten, but the data is saved on every game over.
    /// </summary>
    private void showGameOverScreen(){
        
        gameOverScreen.SetActive(true);
        gameOverScoreText.text = score.ToString();
        if(score > CloudVariables.Variables[0]){
            CloudVariables.Variables[0] = score;
            PlayGamesScript.addScoreToLeaderboard("LEADERBOARD_ID_PLACEHOLDER", CloudVariables.Variables[0]);
        }
        gameOverHighScoreText.text = CloudVariables.Variables[0].ToString();
        PlayGamesScript.Instance.SaveData();
    }


}
