/*
 * Starts the shared DialogueManager's dialogue when the player enters this trigger and ends it
 * when they leave, so the dialogue restarts on every re-entry.
 */
using UnityEngine;

public class FinalDialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    private bool isInRange = false;
    public int questMAJ1Value;

    void Awake()
    {
      
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            TriggerDialogue();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            DialogueManager.instance.EndDialogue();
        }
    }

    void TriggerDialogue()
    {
        DialogueManager.instance.StartDialogue(dialogue);
    }
}
