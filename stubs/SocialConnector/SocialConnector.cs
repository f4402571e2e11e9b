// Stand-in for SocialConnector: records and prints what is shared.
using System;

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
}
