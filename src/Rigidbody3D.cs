/// <summary>
/// A NetSync with no members of its own; the world-owned list in the tests is made of these bodies.
/// </summary>
public class Rigidbody3D : NetSync {}
