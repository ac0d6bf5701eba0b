/// <summary>
/// The items the hero can wear. A pickup object is named after its member, and its texture is
/// Texture/SpineAttach/&lt;member&gt;.
/// </summary>
public enum ESpineItem
{
    None = 0,
    Mask,
    Sword,
}
