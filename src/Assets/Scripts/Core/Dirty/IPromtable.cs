/// <summary>
/// Implemented by objects that InteractionHandler hands to the prompt UI on hover.
/// </summary>
public interface IPromtable
{
    public string GetPromt();
}
