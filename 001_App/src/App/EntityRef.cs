namespace App
{
    internal sealed class EntityRef
    {
    }
}
