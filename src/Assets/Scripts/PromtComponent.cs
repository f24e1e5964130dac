/*
 * Holds a prompt text that starts as the value entered in the Inspector. AddStringToPromt rebuilds
 * it as that starting text plus the given suffix.
 */
using UnityEngine;

public class PromtComponent : MonoBehaviour, IPromtable
{
    [SerializeField, TextArea(maxLines: 5, minLines: 3)] public string Promt;

    private string startingPromt;

    private void Awake()
    {
        startingPromt = Promt;
    }

    public string GetPromt()
    {
        return Promt;
    }

    public void AddStringToPromt(string text)
    {
        // The starting text is reused each call, so two calls leave only the second suffix.
        Promt = startingPromt + text;
    }
}
