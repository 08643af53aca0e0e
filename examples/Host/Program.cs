// The host's part: what Unity does at launch.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
