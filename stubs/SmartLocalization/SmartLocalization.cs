// Stand-in for the SmartLocalization plug-in: the scripts only import the namespace.
namespace SmartLocalization
{
}
