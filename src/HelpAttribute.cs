using UnityEngine;

public enum MessageType
{
    None,
    Info,
    Warning,
    Error
}

// An inspector note on a field; it only keeps its text and type.
public class HelpAttribute : PropertyAttribute
{
    public readonly string text;
    public readonly MessageType type;

    public HelpAttribute(string text, MessageType type)
    {
        this.text = text;
        this.type = type;
    }
}
