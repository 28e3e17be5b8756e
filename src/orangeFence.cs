/*
 * Forwards fence button events to GameData. The orange shark clearing step also plays the horn and
 * clearing sounds and shows the highlight, which continuing the game hides again.
 */
using UnityEngine;

public class orangeFence : MonoBehaviour
{
    public GameObject orangeFenceHighlight;
    public void CallEmptyFence()
    {
        GameData.instance.emptyOrangeFence();
    }

    public void CallContinueGame()
    {
        orangeFenceHighlight.SetActive(false);
        GameData.instance.finishedEmpty();
    }

    public void CallSharkOrangeIsVaziando()
    {
        GameData.instance.shipHorn.Play();
        GameData.instance.fenceClearing.Play();
        orangeFenceHighlight.SetActive(true);
        GameData.instance.sharkOrangeEsvaziando();
    }
}
