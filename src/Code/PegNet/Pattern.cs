/*
 * Declares Pattern and Substring as empty classes with no members.
 */
namespace PegNet
{
    public class Pattern
    {
    }

    public class Substring
    {
    }
}
