using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Arena trigger that starts the boss fight. StopFight restores the camera, hides the bar, removes
/// CellulGround and fades the music out.
/// </summary>
public class DeclenchFight : MonoBehaviour
{
    public CameraFolllow cameraFollowObject;
    public GameObject Door;
    public FinalBoss bossIA;
    public GameObject BossBar;
    public GameObject CellulGround;
    

    private BoxCollider2D triggerCollider;

    /// <summary>
    /// Sets the pre-fight state: boss script off, CellulGround on, bar and door hidden.
    /// </summary>
    private void Start()
    {
        triggerCollider = GetComponent<BoxCollider2D>();

        if (bossIA != null)
        {
            bossIA.enabled = false; // On désactive le script de l'ennemi au départ
        }

        if (CellulGround != null)
        {
            CellulGround.SetActive(true);
        }

        if (BossBar != null)
        {
            BossBar.SetActive(false);
        }

        if (Door != null)
        {
            Door.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Requires an AudioManager in the scene. It moves to the next track when the player
            // enters.
            AudioManager.instance.PlayNextSong();

            if (Door != null)
            {
                Door.SetActive(true); // On active la porte
            }

            if (cameraFollowObject != null)
            {
                cameraFollowObject.BossMode(); // On active le mode caméra BossMode
            }

            if (BossBar != null)
            {
                BossBar.SetActive(true);
            }

            if (bossIA != null)
            {
                bossIA.enabled = true; // On réactive le script de l'ennemi
            }

            if (triggerCollider != null)
            {
                triggerCollider.enabled = false; // On désactive le trigger pour éviter qu'il ne se déclenche plusieurs fois
            }
        }
    }

    public void StopFight()
    {
        if (BossBar != null)
        {
            BossBar.SetActive(false);
        }

        if (cameraFollowObject != null)
        {
            cameraFollowObject.PlayerMode(); // On revient à la caméra suivant le joueur
        }

        // CellulGround is removed one second after the fight ends, and then the music fades over 5
        // seconds.
        StartCoroutine(WaitAndDeactivateCellulGround());
    }

    private IEnumerator WaitAndDeactivateCellulGround()
    {
        yield return new WaitForSeconds(1f); // attendre 1 seconde

        if (CellulGround != null)
        {
            CellulGround.SetActive(false);
        }

        // StopMusic fades only if the source is still playing.
        AudioManager.instance.StopMusic(5f);
    }

    public void GOTOCREDITS()
    {
        SceneManager.LoadScene("Credits");
    }
}
