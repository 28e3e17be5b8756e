using UnityEngine;

/// <summary>
/// Button hooks for the blue fence, passing each action to GameData.
/// </summary>
public class blueFence : MonoBehaviour
{
    public GameObject blueFenceHighlight;
    public void CallEmptyFence()
    {
        GameData.instance.emptyBlueFence();
    }

    public void CallContinueGame()
    {
        blueFenceHighlight.SetActive(false);
        GameData.instance.finishedEmpty();
    }

    /// <summary>
    /// The horn and clearing sounds start and the highlight turns on before emptying begins;
    /// CallContinueGame turns the highlight off again.
    /// </summary>
    public void CallSharkBlueIsVaziando()
    {
        GameData.instance.shipHorn.Play();
        GameData.instance.fenceClearing.Play();
        blueFenceHighlight.SetActive(true);
        GameData.instance.sharkBlueEsvaziando();
    }
}
