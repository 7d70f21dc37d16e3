/*
 * Holds one OlxUserData object under its Data property.
 */
namespace Obsalin
{
    public class OlxUser
    {
        public OlxUserData Data { get; set; }
    }
}
