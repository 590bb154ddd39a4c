// Stand-in for Unity Ads (UnityEngine.Advertisements): the scripts only import the namespace.
namespace UnityEngine.Advertisements
{
}
