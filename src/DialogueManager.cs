using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance;

    public GameObject dialogueBox;
    public Text nameText;
    public Text dialogueText;

    private void Awake()
    {
        instance = this;
    }

    public void StartDialogue(Dialogue dialogue)
    {
        dialogueBox.SetActive(true);
        nameText.text = dialogue.name;
        dialogueText.text = string.Join("\n", dialogue.sentences);
    }

    public void EndDialogue()
    {
        dialogueBox.SetActive(false);
    }
}
