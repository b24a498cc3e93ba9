// Stand-in for the SocialConnector plug-in, which hands a post to the phone's share sheet: it
// prints the post instead.
namespace SocialConnector
{
    public class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl)
        {
            UnityEngine.Engine.Print("share " + text + " | " + url + " | " + textureUrl);
        }
    }
}
