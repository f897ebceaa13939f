/// <summary>
/// Holds a cipher identifier and its state as two plain unsigned integers.
/// </summary>
public struct Cipher
{
    public uint cipherId;
    public uint cipherState;
}
