[System.Serializable]
public class Dialogue
{
    public string name;
    public string[] sentences;
}
