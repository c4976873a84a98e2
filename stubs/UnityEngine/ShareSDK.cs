// Stand-in for ShareSDK's Unity plug-in: the game only names its namespace, so one empty type holds it.
namespace cn.sharesdk.unity3d
{
    public class ShareSDK
    {
    }
}
