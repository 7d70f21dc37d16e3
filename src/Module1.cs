// Stand-in for the helper that hides the plug-in's strings: it decodes nothing and returns the text as given.
public static class Module1
{
    public static string SERT(string text, int key)
    {
        return text;
    }
}
