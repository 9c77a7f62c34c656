/*
 * Handshake message shape: MxFJsonRoot closed over object, adding no members of its own.
 */
namespace Brinofen
{
    public class HandshakeJson : MxFJsonRoot<object>
    {
    }
}
