/// <summary>
/// Something that reacts to a ReactivityTrigger.
/// </summary>
public interface IReactor
{
    void TriggerReact(ReactivityTrigger.EReact type);
}
