/*
 * Types a contact reference; all its data comes from NamedEntity's id and name.
 */
namespace App
{
    public sealed class ContactReference : NamedEntity
    {
    }
}
