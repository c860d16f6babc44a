/*
 * Adds no members; carries AccountUser's id, name and login under its own type.
 */
namespace App
{
    public sealed class LoginReference : AccountUser
    {
    }
}
