/*
 * Adds nothing to AccountUser; its id, name and login all come from it.
 */
namespace App
{
    public sealed class LoginSummary : AccountUser
    {
    }
}
