using System.Runtime.CompilerServices;
namespace LanreVik
{
    public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
    {
    }
}
