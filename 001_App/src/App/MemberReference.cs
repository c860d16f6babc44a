/*
 * Adds nothing to NamedEntity; its id and name come from the base class.
 */
namespace App
{
    public sealed class MemberReference : NamedEntity
    {
    }
}
