/*
 * Error, Warning and Log each format their text with string.Format and Print it to the Unity
 * console at error, warning or info level.
 */
using UnityEngine;

public class Message {
    public string message = "";

    public override string ToString() => this.message;
}

public class Error : Message, ILog 
{
    public Error(string m, params object[] a) 
    {
        // Braces in m are placeholders filled from a; a literal brace must be doubled, or
        // formatting throws.
        message = string.Format(m, a);
    }

    public void Print() 
    {
        Debug.LogError(message);
    }
}

public class Warning : Message, ILog 
{
    public Warning(string m, params object[] a) 
    {
        message = string.Format(m, a);
    }
    
    public void Print() 
    {
        Debug.LogWarning(message);
    }
}

public class Log : Message, ILog 
{
    public Log(string m, params object[] a) 
    {
        message = string.Format(m, a);
    }

    public void Print() 
    {
        Debug.Log(message);
    }
}
