/// <summary>
/// An object a laser beam can hit: DestroyByLaser tells whether the beam burns it.
/// </summary>
public interface ILaserDestroy
{
    bool DestroyByLaser { get; }
}
