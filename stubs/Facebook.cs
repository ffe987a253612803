// Stand-in for the Facebook SDK: nobody is ever logged in.
public static class FB
{
	public static bool IsLoggedIn { get { return false; } }
}
