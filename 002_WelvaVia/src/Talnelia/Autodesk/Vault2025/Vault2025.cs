namespace Talnelia.Autodesk.Vault2025
{
    /// <summary>
    /// The class 360Sync's vault runner creates from this library for Vault 2025: it looks the type
    /// up as the library's class prefix followed by the version's name.
    /// </summary>
    public class Vault2025 : VaultApi
    {
    }
}
