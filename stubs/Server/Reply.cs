// Stands in for the game's server: one answer to a request, with its result code (0 = OK), the fields
// of its body and the player's wallet after the request.
namespace Server
{
    public class Reply
    {
        public int Result;
        public object[] Body;
        public uint Gold, Crystal, KeronStar, Exp;
    }
}
