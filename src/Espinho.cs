using UnityEngine;

/// This script takes care on how the spike acts
/// It stays where it appears until it is tapped, or leaves the screen after a sonar

public class Espinho : MonoBehaviour
{
    private float sharkSpeed = 2f;

    [SerializeField]
    public bool goingAway;

    [SerializeField]
    LayerMask LM;

    //When the sonar is used, the spike leaves the screen
    void GoAway()
    {
        // Picks the nearer vertical edge: above the centre line it leaves upwards, otherwise
        // downwards, and is removed when it reaches a limit.
        Vector3 direction = transform.position.y > 0 ? Vector3.up : Vector3.down;
        GetComponent<Transform>().position += direction * sharkSpeed * Time.deltaTime;

        RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, 0.2f, LM);
        if (hit && hit.collider.tag == "SharkLimit")
        {
            Destroy(this.gameObject);
            GameData.instance.sharkAmount--;
        }
    }

    //Tapping the spike hurts: the hit screen shows and the spike is removed
    void DragAndDrop()
    {
        Vector2 mousePos = GameData.instance.dragger.transform.position;

        bool isMousePressedOnIt = GetComponent<SpriteRenderer>().bounds.Contains(mousePos);

        if (isMousePressedOnIt && Input.GetMouseButton(0))
        {
            Handheld.Vibrate();
            GameData.instance.hitScreen.SetActive(true);
            GameData.instance.StartCoroutine("HitOff");

            Destroy(this.gameObject);
            GameData.instance.sharkAmount--;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameData.instance.isGameOver && !GameData.instance.isVaziandoFence && !GameData.instance.gamePaused)
        {
            if (goingAway)
            {
                GoAway();
            }
            else
            {
                DragAndDrop();
            }
        }
    }
}
