/// <summary>
/// Papel de un collider de roce.
/// </summary>
public enum ScratchColliderRole {
    exterior,
    interior
}
