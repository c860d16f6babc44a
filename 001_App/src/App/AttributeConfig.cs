namespace App
{
    internal sealed class AttributeConfig
    {
    }
}
