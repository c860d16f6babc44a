/*
 * Holds one user-to-group link and converts it to and from a "userId,groupId" string; for example,
 * UserId 5 and GroupId 7 give "5,7".
 */
namespace Talnelia.Autodesk.Vault2025
{
    public class GroupMembership
    {
        public long UserId { get; set; }
        public long GroupId { get; set; }

        public string Serialize()
        {
            return UserId.ToString() + "," + GroupId.ToString();
        }

        public void Deserialize(string data)
        {
            // Only the first two tokens are read. Input without a comma throws
            // IndexOutOfRangeException, and non-numeric parts throw from long.Parse.
            string[] tokens = data.Split(new char[] { ',' });
            UserId = long.Parse(tokens[0]);
            GroupId = long.Parse(tokens[1]);
        }

        public static GroupMembership CreateFromSerializedValue(string data)
        {
            GroupMembership membership = new GroupMembership();
            membership.Deserialize(data);
            return membership;
        }
    }
}
