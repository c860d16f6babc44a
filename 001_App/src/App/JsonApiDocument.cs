namespace App
{
    internal sealed class JsonApiDocument
    {
    }
}
