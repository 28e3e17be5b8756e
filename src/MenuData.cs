/*
 * Runs the main menu. On start it asks PlayGamesScript to load data and hides the info and store
 * panels. Each button handler plays one entry of confirmationSounds. Opening a panel stops the
 * background track and plays the extra track, and returning reverses this. The info panel's page
 * index is wrapped through 0 to 5 by the forward and back handlers, and Update shows the matching
 * image every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuData : MonoBehaviour
{
    [SerializeField]
    AudioSource[] confirmationSounds = new AudioSource[5];

    [SerializeField]
    GameObject infoGO;

    [SerializeField]
    GameObject storeGO;

    [SerializeField]
    GameObject[] infoImagesGO;

    [SerializeField]
    GameObject[] textBody;

    public AudioSource background;

    public AudioSource extra;

    int currentInfo;

    // Start is called before the first frame update
    void Start()
    {
        PlayGamesScript.Instance.LoadData();
        infoGO.SetActive(false);
        storeGO.SetActive(false);
    }

    void BetaTest()
    {
        try
        {
            CloudVariables.Variables[1] = 10;
            CloudVariables.Variables[2] = 10;
            CloudVariables.Variables[3] = 10;
            PlayGamesScript.Instance.SaveData();
        }
        catch (System.Exception e)
        {
            print(e);
        }
    }

    public void StoreBtn()
    {
        confirmationSounds[1].Play();

        background.Stop();
        extra.Play();

        storeGO.SetActive(true);
    }

    public void StartBtn()
    {
        confirmationSounds[0].Play();

        SceneManager.LoadScene("Tutorial");
    }

    public void InfoBtn()
    {
        confirmationSounds[2].Play();

        background.Stop();
        extra.Play();

        infoGO.SetActive(true);
    }

    public void BackToMenu()
    {
        extra.Stop();
        // Checking isPlaying first keeps the background track from restarting when it was never
        // stopped.
        if (!background.isPlaying)
        {
            background.Play();
        }

        confirmationSounds[4].Play();

        infoGO.SetActive(false);
        storeGO.SetActive(false);
    }

    public void playBackground()
    {
        background.Play();
    }

    public void InfoFoward()
    {
        confirmationSounds[3].Play();

        currentInfo++;
        // The index wraps in both directions: forward from 5 gives 0, and backward from 0 gives 5.
        if (currentInfo > 5)
        {
            currentInfo = 0;
        }
    }

    public void InfoBackward()
    {
        confirmationSounds[4].Play();

        currentInfo--;
        if (currentInfo < 0)
        {
            currentInfo = 5;
        }
    }

    public void Leaderboard()
    {
        confirmationSounds[1].Play();
        PlayGamesScript.ShowLeaderboardUI();
    }

    // Update is called once per frame
    void Update()
    {
        // The loop bound of 6 matches the 0 to 5 range, so infoImagesGO needs at least six
        // entries, and only the image at currentInfo stays active.
        for (int i = 0; i < 6; i++)
        {
            if (currentInfo == i)
            {
                infoImagesGO[i].SetActive(true);
            }
            else
            {
                infoImagesGO[i].SetActive(false);
            }
        }
    }
}
