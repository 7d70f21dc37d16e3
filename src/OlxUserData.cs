/*
 * An empty public class with no fields, properties or methods.
 */
namespace Obsalin
{
    public class OlxUserData
    {
    }
}
