namespace App
{
    internal sealed class DeviceFile
    {
    }
}
