
/*
 * Defines an assembly-internal contract exposing a readable and settable user identifier string.
 */
namespace App;

internal interface IUserIdentity
{
    string UserId { get; set; }
}
